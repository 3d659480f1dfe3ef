/*
 * Holds the hotkey action identifiers as static readonly strings, and All collects them through
 * reflection so a new field joins the list automatically.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace ZenriDex.Core.Keyboard
{
    public static class HotkeyNames
    {
        /// <summary>
        /// GetFields without flags returns only public fields; const or non-readonly fields are
        /// skipped, and the order is whatever reflection returns.
        /// </summary>
        public static IEnumerable<string> All =>
            typeof(HotkeyNames).GetFields()
            .Where(f => f.IsStatic)
            .Where(f => f.IsInitOnly)
            .Select(f => (string)f.GetValue(null));

        public static readonly string MoveLeft = "MoveLeft";

        public static readonly string MoveUp = "MoveUp";

        public static readonly string MoveRight = "MoveRight";

        public static readonly string MoveDown = "MoveDown";

        public static readonly string MoveCover = "MoveCover";

        public static readonly string SwapLeft = "SwapLeft";

        public static readonly string SwapUp = "SwapUp";

        public static readonly string SwapRight = "SwapRight";

        public static readonly string SwapDown = "SwapDown";

        /// <summary>
        /// The value differs from the field name here, so compare against "RegionNext", not
        /// "NextInRegion".
        /// </summary>
        public static readonly string NextInRegion = "RegionNext";

        public static readonly string PreviousInRegion = "RegionPrevious";
    }
}
