/*
 * Copies a non-generic IDictionary into a new generic Dictionary, casting each key and value; a
 * wrongly typed entry throws InvalidCastException.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZenriDex.Core
{
    public static class DictionaryExtensions
    {
        public static IDictionary<TKey, TValue> ToGenericDictionary<TKey, TValue>(this IDictionary dictionary)
            => dictionary.Keys.Cast<TKey>().ToDictionary(k => k, k => (TValue)dictionary[k]);
    }
}
