/*
 * Groups commands; the values match the lowercase prefix before the colon in command name strings
 * such as "window:move".
 */
namespace ZenriDex.Core.Commands
{
    public enum CommandCategory
    {
        Uncategorized = 0,
        Window = 1,
        Regions = 2,
        License = 3,
        Mouse = 4,
        UI = 5,
        Settings = 6
    }
}
