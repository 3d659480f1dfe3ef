using Caliburn.Micro;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.License
{
    internal class LicenseCommandsImplementationModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            // All three licence commands are shared singletons.
            container.Singleton<ICommand, ApplyCommand>();
            container.Singleton<ICommand, RemoveCommand>();
            container.Singleton<ICommand, StatusCommand>();
        }
    }
}
