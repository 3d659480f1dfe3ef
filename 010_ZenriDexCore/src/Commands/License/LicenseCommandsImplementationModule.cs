using System.Configuration;
using System.IO;
using System.Net.Http;
using Caliburn.Micro;
using GarneNo.Rett;
using ZenriDex.Core.IoC;
using ZenriDex.Core.Licensing;
using ZenriDex.Core.Settings;

namespace ZenriDex.Core.Commands.License
{
    internal class LicenseCommandsImplementationModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // The licence as GarneNo.Rett checks it: signed with the product's key, confirmed by the
            // licence server, kept in the configuration folder. The server's address and the public
            // key are the program's settings; without a key, no licence passes.
            var settings = new LicenseSettings(key => ConfigurationManager.AppSettings[key]);
            container.Instance(new LicenseOptions(settings.Endpoint));
            container.Instance(settings.Verifier);
            container.Singleton(c => new HttpClient());
            container.Singleton<ILicenseStorage>(c => new FileBasedLicenseStorage(Path.Combine(c.GetInstance<IConfigurationLocation>().Folder, "license.key")));
            container.Singleton<LicenseManager<SoftwareLicense>>();

            // All three licence commands are shared singletons.
            container.Singleton<ICommand, ApplyCommand>();
            container.Singleton<ICommand, RemoveCommand>();
            container.Singleton<ICommand, StatusCommand>();
        }
    }
}
