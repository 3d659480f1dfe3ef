using System;
using System.Linq.Expressions;
using ZenriDex.Core;
using ZenriDex.Core.Settings;

namespace ZenriDex.UI.ViewModels
{
    /// <summary>
    /// A page that shows settings: it reads them from the configuration and raises its properties
    /// when the settings behind them change.
    /// </summary>
    public abstract class SettingsAwareViewModelBase : ClosableScreen
    {
        protected SettingsAwareViewModelBase(IConfigurationManager configurationManager)
        {
            ConfigurationManager = configurationManager;
        }

        protected IConfigurationManager ConfigurationManager { get; }

        protected Configuration Configuration => ConfigurationManager?.Configuration;

        /// <summary>
        /// Raises the property of that name (by default the setting's own name) when the setting
        /// changes.
        /// </summary>
        protected void NotifyOfConfigurationChange(Expression<Func<Configuration, object>> path, string name = null)
        {
            name = name ?? path.GetPropertyInfo().Name;
            ConfigurationManager.SubscribeTo(path.Compile()).Changed += (sender, args) => NotifyOfPropertyChange(name);
        }
    }
}
