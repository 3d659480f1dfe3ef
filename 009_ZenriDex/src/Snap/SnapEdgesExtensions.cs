/*
 * Turns snap-edge flags into the rectangles a window can snap against, adding every screen's
 * working area and the given regions, in that order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZenriDex.Snap
{
	public static class SnapEdgesExtensions
	{
		public static ICollection<Rectangle> ToRectangles ( this SnapEdges edges, IEnumerable<Rectangle> regions )
		{
			List<Rectangle> rectangles = new List<Rectangle> ( );

			if ( edges.HasFlag ( SnapEdges.Screen ) )
			{
				rectangles.AddRange ( Screen.AllScreens.Select ( s => s.WorkingArea ) );
			}

			if ( edges.HasFlag ( SnapEdges.Region ) )
			{
				// A null regions sequence makes AddRange throw ArgumentNullException, which is
				// swallowed so only the screen areas are returned.
				try
				{
					rectangles.AddRange ( regions );
				}
				catch ( ArgumentNullException )
				{
					/* ignore */
				}
			}

			return rectangles;
		}
	}
}
