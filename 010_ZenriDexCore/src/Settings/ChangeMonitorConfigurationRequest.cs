/*
 * Request message that pairs a monitor identifier with the PerMonitorConfiguration meant for that
 * monitor.
 */
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    public class ChangeMonitorConfigurationRequest : Request
    {
        public ChangeMonitorConfigurationRequest(string identifier, PerMonitorConfiguration configuration)
        {
            Identifier = identifier;
            Configuration = configuration;
        }

        /// <summary>
        /// Leaves both properties null until their setters fill them.
        /// </summary>
        public ChangeMonitorConfigurationRequest()
        {
        }

        public string Identifier { get; set; }

        public PerMonitorConfiguration Configuration { get; set; }
    }
}
