/*
 * Declares highlighting a rectangle, returning a disposable handle to the caller.
 */
using System;
using System.Drawing;

namespace ZenriDex.Core
{
    public interface IRegionHighlightManager
    {
        IDisposable Highlight(Rectangle rectangle);
    }
}
