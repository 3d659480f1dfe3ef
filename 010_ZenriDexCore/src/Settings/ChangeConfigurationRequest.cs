/*
 * Request message that carries a whole Configuration. CoreConfigurationManager stores it and then
 * broadcasts it.
 */
using ZenriDex.Core.Communication.Messages;

namespace ZenriDex.Core.Settings
{
    public class ChangeConfigurationRequest : Request
    {
        public ChangeConfigurationRequest(Configuration configuration)
        {
            Configuration = configuration;
        }

        public ChangeConfigurationRequest()
        {
        }

        public Configuration Configuration { get; set; }
    }
}
