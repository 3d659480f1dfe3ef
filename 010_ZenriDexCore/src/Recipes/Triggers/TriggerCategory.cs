/*
 * Groups triggers by source; Window, the zero value, is distinct from Windows.
 */
namespace ZenriDex.Core.Recipes.Triggers
{
    public enum TriggerCategory
    {
        Window = 0,
        Windows = 1,
        ZenriDex = 2,
        VirtualDesktop = 3,
        Monitor = 4,
        Network = 5,
        Keyboard = 6
    }
}
