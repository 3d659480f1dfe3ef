/*
 * A unit that registers its services into a Caliburn.Micro SimpleContainer.
 */
using Caliburn.Micro;

namespace ZenriDex.Core.IoC
{
    public interface IModule
    {
        void Register(SimpleContainer container);
    }
}
