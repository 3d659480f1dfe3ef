/*
 * Startup options for the settings UI. RunElevated defaults to false, and StartOnLogon defaults to
 * true in a newly created configuration.
 */
using System.ComponentModel;

namespace ZenriDex.Core.Settings
{
    public class StartupConfiguration
    {
        [DisplayName("Run elevated")]
        [Description("Running elevated (often called running as administrator) means that Zenridex can interact with elevated applications. You will receive a User Account Control elevation prompt if you start ZenriDex manually.")]
        public bool RunElevated { get; set; }

        /// <summary>
        /// Unlike RunElevated, this option starts as true.
        /// </summary>
        [DisplayName("Start on Windows log on")]
        [Description("Set to true if you want ZenriDex to start automatically with Windows.")]
        public bool StartOnLogon { get; set; } = true;
    }
}
