/*
 * Registers PositionCommand as an ICommand singleton so the container can resolve mouse:position.
 */
using Caliburn.Micro;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Mouse
{
    internal class MouseCommandsImplementationModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            container.Singleton<ICommand, PositionCommand>();
        }
    }
}
