using System;

using ibex4.color;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.utils.creators
{
	/// <summary>
	/// Draws a single horizontal line across the top of a box (from its outer left to its
	/// outer right edge), adding the stroked path to the segment list it is given, as the
	/// border creators do for each side of a border.
	/// </summary>
	internal class BorderCreator_HorizontalLine : DecorationCreator
	{
		public BorderCreator_HorizontalLine(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block)
		{
			_rc = rc;
			_source = source;
			_border_block = block;
		}

		/// <summary>
		/// Strokes a line of the given width and colour, its upper edge on the outer top of the
		/// corners; a width of 0 gives the thinnest line the device can draw.
		/// </summary>
		public void drawLine(RenderingContext rc, Corners corners, FOColour color, int width)
		{
			if (_border_block == null || corners == null)
				return;

			PointPath path = new PointPath(rc);
			_border_block.push_back(path);

			int y = corners.outer_top - width / 2;
			path.setStrokingColor(rc, color).moveTo(corners.outer_left, y).lineTo(corners.outer_right, y).setWidth(width).stroke();
		}
	}
}
