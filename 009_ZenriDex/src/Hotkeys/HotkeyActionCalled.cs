/*
 * Callback signature that receives a HotkeyAction and returns nothing.
 */
namespace ZenriDex.Hotkeys
{
    public delegate void HotkeyActionCalled(HotkeyAction hotkeyAction);
}
