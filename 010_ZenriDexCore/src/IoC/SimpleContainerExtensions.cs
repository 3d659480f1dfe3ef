using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenriDex.Core.IoC
{
    /// <summary>
    /// The registration helpers the modules use on top of Caliburn.Micro's SimpleContainer.
    /// </summary>
    public static class SimpleContainerExtensions
    {
        /// <summary>Lets the module add its services to the container.</summary>
        public static SimpleContainer Use<TModule>(this SimpleContainer container) where TModule : IModule, new()
        {
            new TModule().Register(container);
            return container;
        }

        /// <summary>
        /// Adds TAlias as one more way to reach the registered TExisting (the same singleton), so
        /// that GetAllInstances of TAlias includes it.
        /// </summary>
        public static SimpleContainer ReregisterAs<TAlias, TExisting>(this SimpleContainer container)
        {
            container.RegisterHandler(typeof(TAlias), null, c => c.GetInstance(typeof(TExisting), null));
            return container;
        }

        /// <summary>Runs the action on every instance of T that the container builds.</summary>
        public static SimpleContainer Configure<T>(this SimpleContainer container, Action<T> configure)
        {
            container.Activated += instance =>
            {
                if (instance is T typed) configure(typed);
            };
            return container;
        }

        /// <summary>A singleton made by the factory, then handed to configure once.</summary>
        public static SimpleContainer Singleton<T>(this SimpleContainer container, Func<SimpleContainer, T> factory, Action<T> configure = null)
        {
            object singleton = null;
            var gate = new object();
            container.RegisterHandler(typeof(T), null, c =>
            {
                lock (gate)
                {
                    if (singleton == null)
                    {
                        var instance = factory(c);
                        configure?.Invoke(instance);
                        singleton = instance;
                    }
                    return singleton;
                }
            });
            return container;
        }

        /// <summary>
        /// Wraps the registered TService in a singleton TDecorator, whose constructor gets the
        /// original TService and the container's other services.
        /// </summary>
        public static SimpleContainer Decorate<TService, TDecorator>(this SimpleContainer container) where TDecorator : TService
        {
            // SimpleContainer gives no access to a registration, so the original handler is taken
            // from its entry and the entry is pointed at the decorator.
            var entries = (IEnumerable<object>)typeof(SimpleContainer)
                .GetField("entries", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(container);
            var entry = entries.Cast<IList<Func<SimpleContainer, object>>>().Single(e =>
                (Type)e.GetType().GetField("Service").GetValue(e) == typeof(TService) &&
                e.GetType().GetField("Key").GetValue(e) == null);
            var inner = entry.Single();
            object decorator = null;
            entry[0] = c =>
            {
                if (decorator != null) return decorator;
                var constructor = typeof(TDecorator).GetConstructors().OrderByDescending(x => x.GetParameters().Length).First();
                var arguments = constructor.GetParameters()
                    .Select(p => p.ParameterType == typeof(TService) ? inner(c) : c.GetInstance(p.ParameterType, null))
                    .ToArray();
                return decorator = constructor.Invoke(arguments);
            };
            return container;
        }
    }
}
