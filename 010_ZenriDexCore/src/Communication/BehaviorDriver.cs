/*
 * Attaches behaviors to a driver: Use sets up each new behavior with the driver cast to TPipe and
 * then stores it, and Get finds a stored behavior by type.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenriDex.Core.Communication
{
    public abstract class BehaviorDriver<TBehavior, TPipe> where TBehavior: IBehavior<TPipe> where TPipe:class
    {
        private readonly IList<TBehavior> _behaviors = new List<TBehavior>();

        public void Use(TBehavior behavior)
        {
            if (!_behaviors.Contains(behavior))
            {
                // The cast yields null when the concrete driver does not derive from TPipe.
                behavior.Setup(this as TPipe);
                _behaviors.Add(behavior);
            }
        }

        public void Use<T>() where T : TBehavior, new()
        {
            Use(new T());
        }

        public T Get<T>() where T:TBehavior
        {
            // First throws InvalidOperationException when no behavior of type T has been added.
            return _behaviors.OfType<T>().First();
        }
    }
}
