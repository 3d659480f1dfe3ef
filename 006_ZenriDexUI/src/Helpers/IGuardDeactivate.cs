using System;

namespace ZenriDex.UI.Helpers
{
    /// <summary>
    /// A page that may refuse to be left (for example with unsaved changes): it answers through the
    /// callback, true to let the page go.
    /// </summary>
    public interface IGuardDeactivate
    {
        void CanDeactivate(Action<bool> callback);
    }
}
