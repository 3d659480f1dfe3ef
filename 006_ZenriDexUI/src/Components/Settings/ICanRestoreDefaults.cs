using System;
using System.Linq.Expressions;
using ZenriDex.Core.Settings;

namespace ZenriDex.UI.Components.Settings
{
    /// <summary>
    /// A page whose part of the configuration can be restored to its defaults.
    /// </summary>
    public interface ICanRestoreDefaults
    {
        Expression<Func<Configuration, object>> ConfigurationPath { get; }
    }
}
