namespace ZenriDex.Core.Commands
{
    /// <summary>
    /// Defines the command names of the commands currently included with the core library.
    /// </summary>
    public static class CommandNames
    {
        /// <summary>
        /// Command names follow "category:action"; the prefix matches a CommandCategory member in
        /// lower case, so changing a string changes which command a stored name resolves to.
        /// </summary>
        public const string Launch = "uncategorized:launch";

        /// <summary>
        /// Defines the command names of the license-related commands.
        /// </summary>
        public static class License
        {
            /// <summary>
            /// Defines the command name of the apply-license command.
            /// </summary>
            public const string Apply = "license:apply";
            /// <summary>
            /// Defines the command name of the remove-license command.
            /// </summary>
            public const string Remove = "license:remove";
            /// <summary>
            /// Defines the command name of the license-status command.
            /// </summary>
            public const string Status = "license:status";
        }

        /// <summary>
        /// Defines the command names of the mouse-related commands.
        /// </summary>
        public static class Mouse
        {
            /// <summary>
            /// Defines the command name of the mouse-position command.
            /// </summary>
            public const string Position = "mouse:position";
        }

        /// <summary>
        /// Defines the command names of the region-related commands.
        /// </summary>
        public static class Regions
        {
            /// <summary>
            /// Defines the command name of the regions-apply command.
            /// </summary>
            public const string Apply = "regions:apply";
            /// <summary>
            /// Defines the command name of the regions-cycle command.
            /// </summary>
            public const string Cycle = "regions:cycle";
            /// <summary>
            /// Defines the command name of the regions-highlight command.
            /// </summary>
            public const string Highlight = "regions:highlight";
            /// <summary>
            /// Defines the command name of the regions-select command.
            /// </summary>
            public const string Select = "regions:select";
        }

        /// <summary>
        /// Defines the command names of the settings-related commands.
        /// </summary>
        public static class Settings
        {
            /// <summary>
            /// Defines the command name of the settings-set command.
            /// </summary>
            public const string Set = "settings:set";
        }

        /// <summary>
        /// Defines the command names of the ui-related commands.
        /// </summary>
        public static class UI
        {
            /// <summary>
            /// Defines the command name of the ui-close command.
            /// </summary>
            public const string Close = "ui:close";
            /// <summary>
            /// Defines the command name of the ui-notify command.
            /// </summary>
            public const string Notify = "ui:notify";
            /// <summary>
            /// Defines the command name of the ui-open command.
            /// </summary>
            public const string Open = "ui:open";
        }

        /// <summary>
        /// Defines the command names of the window-related commands.
        /// </summary>
        public static class Window
        {
            /// <summary>
            /// Defines the command name of the window-center command.
            /// </summary>
            public const string Center = "window:center";
            /// <summary>
            /// Defines the command name of the window-contract command.
            /// </summary>
            public const string Contract = "window:contract";
            /// <summary>
            /// Defines the command name of the window-cycle-position command.
            /// </summary>
            public const string CyclePosition = "window:cycle-position";
            /// <summary>
            /// Defines the command name of the window-expand command.
            /// </summary>
            public const string Expand = "window:expand";
            /// <summary>
            /// Defines the command name of the window-fit command.
            /// </summary>
            public const string Fit = "window:fit";
            /// <summary>
            /// Defines the command name of the window-focus command.
            /// </summary>
            public const string Focus = "window:focus";
            /// <summary>
            /// Defines the command name of the window-maximize command.
            /// </summary>
            public const string Maximize = "window:maximize";
            /// <summary>
            /// Defines the command name of the window-minimize command.
            /// </summary>
            public const string Minimize = "window:minimize";
            /// <summary>
            /// Defines the command name of the window-move command.
            /// </summary>
            public const string Move = "window:move";
            /// <summary>
            /// Defines the command name of the window-size command.
            /// </summary>
            public const string Size = "window:size";
            /// <summary>
            /// Defines the command name of the window-transparency command.
            /// </summary>
            public const string Transparency = "window:transparency";
            /// <summary>
            /// Defines the command name of the window-topmost command.
            /// </summary>
            public const string Topmost = "window:topmost";
        }
    }
}
