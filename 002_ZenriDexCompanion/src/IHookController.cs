/*
 * Lets callers switch the window hook on or off and read whether it is on.
 */
namespace ZenriDex.Companion
{
    public interface IHookController
    {
        bool Enabled { get; set; }
    }
}
