/*
 * Restores defaults for the whole configuration, for one selected member, or for one member
 * through a callback that merges the default and current values.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace ZenriDex.Core.Settings
{
    public interface IConfigurationResetter
    {
        Task RestoreDefaults();

        Task RestoreDefaults(Expression<Func<Configuration, object>> selector);

        Task RestoreDefaults<T>(Expression<Func<Configuration, T>> selector, CustomConfigurationResetAction<T> changer);
    }
}
