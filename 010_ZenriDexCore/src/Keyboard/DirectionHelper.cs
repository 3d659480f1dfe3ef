/*
 * Turns an identifier into a Direction by its case-insensitive ending, so "MoveLeft" gives
 * Direction.Left; text ending in none of the four words throws.
 */
using System;

namespace ZenriDex.Core.Keyboard
{
    static class DirectionHelper
    {
        public static Direction FromString(string id)
        {
            // Endings are tested in the order left, right, down, up, and the first match wins; a
            // null id throws from ToLowerInvariant before any test.
            if (id.ToLowerInvariant().EndsWith("left"))
            {
                return Direction.Left;
            }
            else if (id.ToLowerInvariant().EndsWith("right"))
            {
                return Direction.Right;
            }
            else if (id.ToLowerInvariant().EndsWith("down"))
            {
                return Direction.Down;
            }
            else if (id.ToLowerInvariant().EndsWith("up"))
            {
                return Direction.Up;
            }

            throw new ArgumentException($"No direction found in string '{id}'", nameof(id));
        }
    }
}
