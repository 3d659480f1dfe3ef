/*
 * Holds the names of the custom window messages exchanged with the hook. Handlers register these
 * strings to obtain message ids, so each must match the name the sender registers.
 */
namespace ZenriDex.Companion.MessageHandlers
{
    public static class WindowMessageNames
    {
        public const string SystemMaximize = "ZenriDexSystemMaximize";
        public const string Maximize       = "ZenriDexMaximize";
        public const string Minimize       = "ZenriDexMinimize";
        public const string Restore        = "ZenriDexRestore";

        public const string Moving = "ZenriDexWindowMoving";
        public const string Moved  = "ZenriDexWindowMoved";

        public const string Activated = "ZenriDexWindowActivated";

        public const string Subclassed = "ZenriDexWindowSubclassed";

        public const string Created = "ZenridexWindowCreated";
        public const string Shown   = "ZenriDexWindowShown";
        public const string Hidden  = "ZenriDexWindowHidden";
    }
}
