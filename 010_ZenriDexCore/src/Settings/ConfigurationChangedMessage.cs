/*
 * Response message that broadcasts a Configuration on the bus.
 */
using System;
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    public class ConfigurationChangedMessage : Response
    {
        public ConfigurationChangedMessage(Configuration configuration, Guid? responseTo = null)
        {
            Configuration = configuration;

            // InResponseTo is set only when a request id is given, which ties the broadcast to the
            // request that caused it. Otherwise it is left untouched.
            if (responseTo != null)
            {
                InResponseTo = (Guid) responseTo;
            }
        }

        public ConfigurationChangedMessage()
        {
        }

        public Configuration Configuration { get; set; }
    }
}
