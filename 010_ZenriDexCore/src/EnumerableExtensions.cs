/*
 * Replaces a null sequence with a new empty list so callers can enumerate without a null check.
 */
using System.Collections.Generic;

namespace ZenriDex.Core
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> collection)
        {
            return collection ?? new List<T>();
        }
    }
}
