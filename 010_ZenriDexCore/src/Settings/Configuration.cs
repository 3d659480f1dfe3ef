using System.Collections.Generic;

namespace ZenriDex.Core.Settings
{
    /// <summary>
    /// Everything in the configuration file. Core owns it; other processes change it through
    /// ChangeConfigurationRequest.
    /// </summary>
    public class Configuration
    {
        public ICollection<RecipeConfiguration> Recipes { get; set; } = new List<RecipeConfiguration>();

        /// <summary>
        /// The region layouts the user can pick from; null when the file names none.
        /// </summary>
        public List<RegionConfiguration> Presets { get; set; }

        public UpdateConfiguration Updates { get; set; } = new UpdateConfiguration();

        public StartupConfiguration Startup { get; set; } = new StartupConfiguration();

        public ErrorReportingConfiguration ErrorReporting { get; set; } = new ErrorReportingConfiguration();

        public BehaviorConfiguration Behavior { get; set; } = new BehaviorConfiguration();

        public ShimsConfiguration Shims { get; set; } = new ShimsConfiguration();

        /// <summary>
        /// A culture code such as "de"; null follows the system language.
        /// </summary>
        public string Language { get; set; }

        public MonitorConfiguration Monitor { get; set; } = new MonitorConfiguration();
    }
}
