/*
 * Lazily computes a value with a producer delegate and reuses it while a condition on the stored
 * value holds; once the condition fails, the next read calls the producer again. Of builds a cache
 * that stays valid until Clear. While and WhileUnchanged return new, empty caches that share only
 * the producer and use a different validity test.
 */
using System;

namespace ZenriDex.Core
{
    public class Cache<T>
    {
        private readonly Func<T> _producer;
        private readonly Func<T, bool> _condition;
        private T _value;
        private bool _hasValue;

        public Cache(Func<T> producer, Func<T, bool> condition)
        {
            _producer = producer;
            _condition = condition;
        }

        public T Value
        {
            get
            {
                if (HasCachedValue)
                {
                    return _value;
                }

                _value = _producer();
                _hasValue = true;
                return _value;
            }
        }

        /// <summary>
        /// Validity is checked lazily on every read, so a false result only forces recomputation on
        /// the next Value access.
        /// </summary>
        public bool HasCachedValue => _hasValue && _condition(_value);

        public void Clear()
        {
            _hasValue = false;
            _value = default(T);
        }

        public static Cache<T> Of(Func<T> producer)
        {
            return new Cache<T>(producer, _ => true);
        }

        public Cache<T> While(Func<T, bool> condition)
        {
            return new Cache<T>(_producer, condition);
        }

        public Cache<T> WhileUnchanged<S>(Func<S> stateProducer)
        {
            var initialState = stateProducer();
            // The lambda updates the captured initialState on a mismatch, so one change
            // invalidates exactly one read; later reads count as valid until the state changes
            // again.
            return new Cache<T>(_producer, _ =>
            {
                var state = stateProducer();
                if (initialState.Equals(state))
                {
                    return true;
                }

                initialState = state;
                return false;
            });
        }
    }
}
