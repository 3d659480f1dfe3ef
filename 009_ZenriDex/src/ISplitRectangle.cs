/*
 * Contract for a node that links to a parent and a screen, may split into two children at a
 * distance along an orientation, and exposes its rectangles.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZenriDex
{
    public interface ISplitRectangle
    {
        ISplitRectangle ParentSplit { get; set; }
        Screen Screen { get; set; }
        Orientation Orientation { get; set; }
        bool IsSplit { get; set; }
        double SplitDistance { get; set; }
        ISplitRectangle Child1 { get; }
        ISplitRectangle Child2 { get; }
        List<Rectangle> Rectangles { get; }
    }
}
