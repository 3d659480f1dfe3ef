/*
 * Declares asynchronous saving and loading of shim collections, with the time of the last update
 * kept as a nullable DateTime.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZenriDex.Core.Shims
{
    public interface ICompatibilityShimsStore
    {
        DateTime? LastUpdate { get; }
        Task SaveAsync(IEnumerable<Shim> shims);
        Task<ICollection<Shim>> GetAsync();
    }
}
