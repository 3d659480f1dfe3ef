/*
 * Per-window operations: store and restore a position, maximize the window to a region, or move it
 * to a rectangle.
 */
using System.Drawing;

namespace ZenriDex.Core.Native
{
    public interface IZenriDexWindowOperations
    {
        void StorePosition(Rectangle position);

        void RestorePosition();

        void MaximizeToRegion(Rectangle region);

        void MoveToRectangle(Rectangle region);
    }
}
