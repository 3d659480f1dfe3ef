/*
 * Registers the apply, cycle and highlight region commands as ICommand singletons so the container
 * can resolve them.
 */
using Caliburn.Micro;
using ZenriDex.Core.IoC;

namespace ZenriDex.Core.Commands.Regions
{
    internal class RegionsCommandsImplementationModule : IModule
    {
        public void Register(SimpleContainer container)
        {
            container.Singleton<ICommand, ApplyCommand>();
            container.Singleton<ICommand, CycleCommand>();
            container.Singleton<ICommand, HighlightCommand>();
        }
    }
}
