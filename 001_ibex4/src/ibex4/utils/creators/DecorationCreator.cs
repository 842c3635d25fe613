/*
 * Draws solid borders as stroked lines, each first confined by a clip path shaped like that side's
 * band, with slanted ends where a neighbouring side exists. DecorationCreator holds the shared
 * state: the source object, its Borders, the four side widths that calculateRotatedBorderWidths
 * loads, and the clip widening. The two subclasses override the solid-side hooks of BorderCreator.
 * The cell variant also merges a side with the touching side of the adjacent cell when style and
 * colour match. It draws one thick line and marks the neighbour through flags on FOTableCell so
 * that the neighbour's own draw skips the shared edge. That handshake needs a cell's bottom and
 * right sides drawn before the cells below and to the right draw their top and left.
 */
using System;
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.utils.creators
{
	/// <summary>
	/// Shared geometry and style inputs for border drawing; subclasses read the widths and clip
	/// offset straight from these protected fields while building paths.
	/// </summary>
	internal abstract class DecorationCreator
	{
		/// <summary>
		/// Top, bottom and left widths are read at the left column offset and the right width at
		/// the right one, so a cell spanning columns can take its right side from a different
		/// column. Returns false and leaves the widths unchanged when _borders or _source is null.
		/// </summary>
		protected bool calculateRotatedBorderWidths()
		{
			if (_borders == null || _source == null) return false;
			_top_width = _borders.getWidthTop(_column_offset_within_cell_left);
			_bottom_width = _borders.getWidthBottom(_column_offset_within_cell_left);
			_right_width = _borders.getWidthRight(_column_offset_within_cell_right);
			_left_width = _borders.getWidthLeft(_column_offset_within_cell_left);
			return true;
		}

		protected ObjectWithAttributes _source;

		protected SegmentListWrapper _border_block;

		protected RenderingContext _rc;

		/// <summary>
		/// Column indexes within the cell that select which per-column border widths
		/// calculateRotatedBorderWidths reads.
		/// </summary>
		protected int _column_offset_within_cell_left;

		protected int _column_offset_within_cell_right;

		protected int _max_width;

		/// <summary>
		/// Distance by which each clip band is pushed past both its inner and outer edge, so the
		/// clip does not coincide exactly with the edges of the stroke.
		/// </summary>
		protected int _effective_clip_offset;

		protected Borders _borders;

		/// <summary>
		/// Side widths filled by calculateRotatedBorderWidths; the draw methods use them both as
		/// stroke widths and as inputs to the corner clip offsets.
		/// </summary>
		protected int _top_width;

		protected int _bottom_width;

		protected int _left_width;

		protected int _right_width;

		protected XY _start = new XY();

		protected XY _end = new XY();
	}

	/// <summary>
	/// Cell border drawer that also merges a side with the matching side of the adjacent cell.
	/// _source must be an FOTableCell or null, since every draw method casts it.
	/// </summary>
	internal class BorderCreator_Cells_ClippedLines : BorderCreator
	{
		public BorderCreator_Cells_ClippedLines(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block) : base(rc, source, block)
		{
		}

		/// <summary>
		/// Returns the same constant as BorderCreator_ClippedLines.
		/// </summary>
		protected override int getClipRegionExpansion()
		{
			return 3000;
		}

		protected override void drawTopBorderSolid(RenderingContext rc, Corners corners, FOColour top_color, int column_number_to_render)
		{
			// A null source means there is nothing to draw.
			FOTableCell cell = (FOTableCell)base._source;
			if (cell == null)
			{
				return;
			}
			// Set by the cell above in drawBottomBorderSolid when it already stroked this shared
			// edge as one merged line; drawing it again would paint the edge twice.
			if (cell.top_border_rendered_already)
			{
				return;
			}
			PointPath pointPath = base.startNewPath();
			FOColour stroke_color = top_color;
			int rightClipOffset = this.getHorizontalClipOffset(base._right_width, base._top_width);
			int leftClipOffset = this.getHorizontalClipOffset(base._left_width, base._top_width);
			// With no left clip offset, both left vertices of the clip move a further 2000 units
			// toward lower x, so the clip's left edge lies well past outer_left where the stroke
			// starts.
			int leftShift = 0;
			if (leftClipOffset == 0)
			{
				leftShift = -2000;
			}
			// Clip to the top band from inner_top to outer_top, each widened by
			// _effective_clip_offset; the outer edge is stretched and the inner edge narrowed by
			// the corner clip offsets, giving slanted ends.
			pointPath.moveTo(corners.inner_left + leftClipOffset + leftShift, corners.inner_top - base._effective_clip_offset).lineTo(corners.inner_right - rightClipOffset, corners.inner_top - base._effective_clip_offset).lineTo(corners.outer_right + rightClipOffset, corners.outer_top + base._effective_clip_offset).lineTo(corners.outer_left - leftClipOffset + leftShift, corners.outer_top + base._effective_clip_offset).closeAndClip();
			// Centre the line half a width inside outer_top, so it covers outer_top to outer_top -
			// _top_width; e.g. outer_top 10000 and width 1000 give y 9500, covering 9000 to 10000.
			int y = corners.outer_top - base._top_width / 2;
			pointPath.setStrokingColor(rc, stroke_color).moveTo(corners.outer_left, y).lineTo(corners.outer_right, y).setWidth(base._top_width).stroke();
		}

		protected override void drawBottomBorderSolid(RenderingContext rc, Corners corners, FOColour bottom_color, int column_number_to_render)
		{
			FOTableCell cell = (FOTableCell)base._source;
			bool mergeWithBelow = false;
			int belowTopWidth = 0;
			// Offset of the target column from this cell's first column, so a cell spanning
			// columns finds the particular cell below that column.
			FOTableCell cellBelow = cell.getCellBelowFromOffset(column_number_to_render - cell.getColumnNumberLowestZeroBased());
			if (cell != null && cellBelow != null)
			{
				Borders borders = cellBelow.getBorders();
				if (borders != null)
				{
					// The same column re-expressed relative to the cell below, whose first column
					// can differ from this cell's.
					int col = column_number_to_render - cellBelow.getColumnNumberLowestZeroBased();
					border_style styleBefore = borders.getStyleBefore(col);
					FOColour colorBefore = borders.getColorBefore(col);
					belowTopWidth = borders.getWidthTop(col);
					// Merge only when the cell below has a solid top border of an equal colour at
					// that column; any other style, a null colour or a different colour keeps the
					// two borders separate.
					if (styleBefore == border_style.SOLID && colorBefore != null && colorBefore.Equals(bottom_color))
					{
						mergeWithBelow = true;
					}
				}
			}
			if (mergeWithBelow)
			{
				// Tells the cell below to skip its own top border, which only takes effect if this
				// runs before that cell's drawTopBorderSolid.
				cellBelow.top_border_rendered_already = true;
			}
			PointPath pointPath = base.startNewPath();
			FOColour top_color = bottom_color;
			int rightClipOffset = this.getHorizontalClipOffset(base._right_width, base._bottom_width);
			int leftClipOffset = this.getHorizontalClipOffset(base._left_width, base._bottom_width);
			int leftShift = 0;
			if (leftClipOffset == 0)
			{
				leftShift = -2000;
			}
			// Bottom-band clip, the mirror of the top one, with the same widening by
			// _effective_clip_offset and the same slanted or shifted left end.
			pointPath.moveTo(corners.outer_left - leftClipOffset + leftShift, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.outer_right + rightClipOffset, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.inner_right - rightClipOffset, corners.inner_bottom + base._effective_clip_offset).lineTo(corners.inner_left + leftClipOffset + leftShift, corners.inner_bottom + base._effective_clip_offset).closeAndClip();
			int y = corners.outer_bottom + base._bottom_width / 2;
			int width = base._bottom_width;
			// A merged line carries both widths and its centre moves by half the neighbour's
			// width, so it reaches belowTopWidth past outer_bottom. E.g. outer_bottom 5000, widths
			// 1000 and 600: y = 5500 - 300 = 5200 and width 1600, covering 4400 to 6000.
			if (mergeWithBelow)
			{
				width += belowTopWidth;
				y -= belowTopWidth / 2;
			}
			pointPath.setStrokingColor(rc, top_color).moveTo(corners.outer_left, y).lineTo(corners.outer_right, y).setWidth(width).stroke();
		}

		protected override void drawRightBorderSolid(RenderingContext rc, Corners corners, FOColour right_color)
		{
			FOTableCell cell = (FOTableCell)base._source;
			bool mergeWithRight = false;
			int rightCellLeftWidth = 0;
			ExtendedList<FOTableCell> cellsRight = null;
			if (cell != null)
			{
				cellsRight = cell.getCellsRight();
				if (cellsRight != null)
				{
					// Count neighbours whose first column (index 0) has a solid left border of an
					// equal colour; rightCellLeftWidth is overwritten on each pass, so the width
					// used is that of the last neighbour with borders.
					int matchingCells = 0;
					foreach (FOTableCell rightCell in cellsRight)
					{
						Borders borders = rightCell.getBorders();
						if (borders != null)
						{
							int index = 0;
							border_style styleStart = borders.getStyleStart(index);
							FOColour colorStart = borders.getColorStart(index);
							rightCellLeftWidth = borders.getWidthLeft(index);
							if (styleStart == border_style.SOLID && colorStart != null && colorStart.Equals(right_color))
							{
								matchingCells++;
							}
						}
					}
					// Merge only if every neighbour matched, so a neighbour without Borders blocks
					// merging; an empty list gives 0 == 0 and merges with an added width of 0.
					if (matchingCells == cellsRight.size())
					{
						mergeWithRight = true;
					}
				}
			}
			if (mergeWithRight)
			{
				if (cellsRight != null)
				{
					foreach (FOTableCell rightCell in cellsRight)
					{
						// Each neighbour's counter rises by one; drawLeftBorderSolid skips drawing
						// only when a one-row cell's counter equals 1.
						rightCell.left_border_rendered_already_across_n_rows++;
					}
				}
			}
			PointPath pointPath = base.startNewPath();
			FOColour top_color = right_color;
			bool hasTopBorder = false;
			bool hasBottomBorder = false;
			// A top or bottom side counts as present only when its outer and inner coordinates
			// differ; this decides which ends of the clip are slanted.
			if (corners.outer_top != corners.inner_top)
			{
				hasTopBorder = true;
			}
			if (corners.outer_bottom != corners.inner_bottom)
			{
				hasBottomBorder = true;
			}
			int topClipOffset = this.getVerticalClipOffset(base._right_width, base._top_width);
			int bottomClipOffset = this.getVerticalClipOffset(base._right_width, base._bottom_width);
			// Both sides present: both ends slanted. One present: that end slanted and the other
			// cut flat at the outer edge. Neither: no clip is set here.
			if (hasTopBorder && hasBottomBorder)
			{
				pointPath.moveTo(corners.inner_right - base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_top + topClipOffset).lineTo(corners.inner_right - base._effective_clip_offset, corners.inner_top - topClipOffset).closeAndClip();
			}
			else if (hasTopBorder)
			{
				pointPath.moveTo(corners.inner_right - base._effective_clip_offset, corners.outer_bottom).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_bottom).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_top + topClipOffset).lineTo(corners.inner_right - base._effective_clip_offset, corners.inner_top - topClipOffset).closeAndClip();
			}
			else if (hasBottomBorder)
			{
				pointPath.moveTo(corners.inner_right - base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_top).lineTo(corners.inner_right - base._effective_clip_offset, corners.outer_top).closeAndClip();
			}
			// The line starts from inner_right, so unmerged it covers inner_right to inner_right +
			// _right_width. Merging widens it and moves the centre right by half the neighbour's
			// width; e.g. inner_right 20000, widths 400 and 600: x = 20200 + 300 = 20500, width
			// 1000, covering 20000 to 21000.
			int x = corners.inner_right + base._right_width / 2;
			int width = base._right_width;
			if (mergeWithRight)
			{
				width += rightCellLeftWidth;
				x += rightCellLeftWidth / 2;
			}
			pointPath.setStrokingColor(rc, top_color).moveTo(x, corners.outer_top).lineTo(x, corners.outer_bottom).setWidth(width).stroke();
		}

		protected override void drawLeftBorderSolid(RenderingContext rc, AreaStack stack, Corners corners, FOColour left_color)
		{
			FOTableCell cell = (FOTableCell)base._source;
			if (cell == null)
			{
				return;
			}
			// Skipped only for a one-row, left-to-right cell whose counter is exactly 1, as after
			// one merge from a left neighbour; cells spanning several rows and right-to-left cells
			// always draw their left border.
			if (cell.getRowspan() == 1 && cell.left_border_rendered_already_across_n_rows == cell.getRowspan() && !cell.getRTL())
			{
				return;
			}
			PointPath pointPath = base.startNewPath();
			FOColour top_color = left_color;
			bool hasTopBorder = false;
			bool hasBottomBorder = false;
			if (corners.outer_top != corners.inner_top)
			{
				hasTopBorder = true;
			}
			if (corners.outer_bottom != corners.inner_bottom)
			{
				hasBottomBorder = true;
			}
			int topClipOffset = this.getVerticalClipOffset(base._left_width, base._top_width);
			int bottomClipOffset = this.getVerticalClipOffset(base._left_width, base._bottom_width);
			if (hasTopBorder && hasBottomBorder)
			{
				pointPath.moveTo(corners.outer_left - base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_top - topClipOffset).lineTo(corners.outer_left - base._effective_clip_offset, corners.outer_top + topClipOffset).closeAndClip();
			}
			else if (hasTopBorder)
			{
				pointPath.moveTo(corners.outer_left - base._effective_clip_offset, corners.outer_bottom).lineTo(corners.inner_left + base._effective_clip_offset, corners.outer_bottom).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_top - topClipOffset).lineTo(corners.outer_left - base._effective_clip_offset, corners.outer_top + topClipOffset).closeAndClip();
			}
			else if (hasBottomBorder)
			{
				pointPath.moveTo(corners.outer_left - base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.outer_top).lineTo(corners.outer_left - base._effective_clip_offset, corners.outer_top).closeAndClip();
			}
			// Centre half a width inside outer_left, so the line covers outer_left to outer_left +
			// _left_width.
			int x = corners.outer_left + base._left_width / 2;
			pointPath.setStrokingColor(rc, top_color).moveTo(x, corners.outer_top).lineTo(x, corners.outer_bottom).setWidth(base._left_width).stroke();
		}
	}

	/// <summary>
	/// Border drawer for non-cell objects: the same clip-then-stroke scheme, with no merging or
	/// flags, and every clip gated on allow_clipping.
	/// </summary>
	internal class BorderCreator_ClippedLines : BorderCreator
	{
		public BorderCreator_ClippedLines(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block) : base(rc, source, block)
		{
		}

		protected override int getClipRegionExpansion()
		{
			return 3000;
		}

		protected override void drawTopBorderSolid(RenderingContext rc, Corners corners, FOColour top_color, int column_number_to_render)
		{
			PointPath pointPath = base.startNewPath();
			FOColour stroke_color = top_color;
			int y = 0;
			bool hasLeftBorder = false;
			bool hasRightBorder = false;
			int rightClipOffset = this.getHorizontalClipOffset(base._right_width, base._top_width);
			int leftClipOffset = this.getHorizontalClipOffset(base._left_width, base._top_width);
			// A left or right side counts as present when its outer and inner coordinates differ;
			// a present side gets a slanted clip end and an absent one a square end at the outer
			// edge.
			if (corners.outer_left != corners.inner_left)
			{
				hasLeftBorder = true;
			}
			if (corners.outer_right != corners.inner_right)
			{
				hasRightBorder = true;
			}
			// With allow_clipping false, no clip is built and only the stroke below runs.
			if (allow_clipping)
			{
				if (hasLeftBorder && hasRightBorder)
				{
					pointPath.moveTo(corners.inner_left + leftClipOffset, corners.inner_top - base._effective_clip_offset).lineTo(corners.inner_right - rightClipOffset, corners.inner_top - base._effective_clip_offset).lineTo(corners.outer_right + rightClipOffset, corners.outer_top + base._effective_clip_offset).lineTo(corners.outer_left - leftClipOffset, corners.outer_top + base._effective_clip_offset).closeAndClip();
				}
				else if (hasLeftBorder)
				{
					// Only a left side: the right end is cut square at outer_right on both edges.
					pointPath.moveTo(corners.inner_left + leftClipOffset, corners.inner_top - base._effective_clip_offset).lineTo(corners.outer_right, corners.inner_top - base._effective_clip_offset).lineTo(corners.outer_right, corners.outer_top + base._effective_clip_offset).lineTo(corners.outer_left - leftClipOffset, corners.outer_top + base._effective_clip_offset).closeAndClip();
				}
				else if (hasRightBorder)
				{
					// Only a right side: the left end is cut square at outer_left.
					pointPath.moveTo(corners.inner_right - rightClipOffset, corners.inner_top - base._effective_clip_offset).lineTo(corners.outer_right + rightClipOffset, corners.outer_top + base._effective_clip_offset).lineTo(corners.outer_left, corners.outer_top + base._effective_clip_offset).lineTo(corners.outer_left, corners.inner_top - base._effective_clip_offset).closeAndClip();
				}
			}
			// Same half-width centring as the cell variant: the line covers outer_top to outer_top
			// - _top_width.
			y = corners.outer_top - base._top_width / 2;
			pointPath.setStrokingColor(rc, stroke_color).moveTo(corners.outer_left, y).lineTo(corners.outer_right, y).setWidth(base._top_width).stroke();
		}

		protected override void drawBottomBorderSolid(RenderingContext rc, Corners corners, FOColour bottom_color, int column_number_to_render)
		{
			PointPath pointPath = base.startNewPath();
			int y = 0;
			bool hasLeftBorder = false;
			bool hasRightBorder = false;
			FOColour top_color = bottom_color;
			if (corners.outer_left != corners.inner_left)
			{
				hasLeftBorder = true;
			}
			if (corners.outer_right != corners.inner_right)
			{
				hasRightBorder = true;
			}
			int rightClipOffset = this.getHorizontalClipOffset(base._right_width, base._bottom_width);
			int leftClipOffset = this.getHorizontalClipOffset(base._left_width, base._bottom_width);
			// Bottom band clip, mirroring the top cases with outer and inner swapped.
			if (allow_clipping)
			{
				if (hasLeftBorder && hasRightBorder)
				{
					pointPath.moveTo(corners.outer_left - leftClipOffset, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.outer_right + rightClipOffset, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.inner_right - rightClipOffset, corners.inner_bottom + base._effective_clip_offset).lineTo(corners.inner_left + leftClipOffset, corners.inner_bottom + base._effective_clip_offset).closeAndClip();
				}
				else if (hasLeftBorder)
				{
					pointPath.moveTo(corners.outer_left - leftClipOffset, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.outer_right, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.outer_right, corners.inner_bottom + base._effective_clip_offset).lineTo(corners.inner_left + leftClipOffset, corners.inner_bottom + base._effective_clip_offset).closeAndClip();
				}
				else if (hasRightBorder)
				{
					pointPath.moveTo(corners.outer_left, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.outer_right + rightClipOffset, corners.outer_bottom - base._effective_clip_offset).lineTo(corners.inner_right - rightClipOffset, corners.inner_bottom + base._effective_clip_offset).lineTo(corners.outer_left, corners.inner_bottom + base._effective_clip_offset).closeAndClip();
				}
			}
			// The line covers outer_bottom to outer_bottom + _bottom_width; unlike the cell
			// variant its width never grows.
			y = corners.outer_bottom + base._bottom_width / 2;
			pointPath.setStrokingColor(rc, top_color).moveTo(corners.outer_left, y).lineTo(corners.outer_right, y).setWidth(base._bottom_width).stroke();
		}

		protected override void drawRightBorderSolid(RenderingContext rc, Corners corners, FOColour right_color)
		{
			PointPath pointPath = base.startNewPath();
			int x = 0;
			FOColour top_color = right_color;
			bool hasTopBorder = false;
			bool hasBottomBorder = false;
			if (corners.outer_top != corners.inner_top)
			{
				hasTopBorder = true;
			}
			if (corners.outer_bottom != corners.inner_bottom)
			{
				hasBottomBorder = true;
			}
			int topClipOffset = this.getVerticalClipOffset(base._right_width, base._top_width);
			int bottomClipOffset = this.getVerticalClipOffset(base._right_width, base._bottom_width);
			// Same three clip cases as the cell variant's right side, applied only when
			// allow_clipping is set.
			if (allow_clipping)
			{
				if (hasTopBorder && hasBottomBorder)
				{
					pointPath.moveTo(corners.inner_right - base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_top + topClipOffset).lineTo(corners.inner_right - base._effective_clip_offset, corners.inner_top - topClipOffset).closeAndClip();
				}
				else if (hasTopBorder)
				{
					pointPath.moveTo(corners.inner_right - base._effective_clip_offset, corners.outer_bottom).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_bottom).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_top + topClipOffset).lineTo(corners.inner_right - base._effective_clip_offset, corners.inner_top - topClipOffset).closeAndClip();
				}
				else if (hasBottomBorder)
				{
					pointPath.moveTo(corners.inner_right - base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.outer_right + base._effective_clip_offset, corners.outer_top).lineTo(corners.inner_right - base._effective_clip_offset, corners.outer_top).closeAndClip();
				}
			}
			// With no merging, the stroke spans exactly inner_right to inner_right + _right_width.
			x = corners.inner_right + base._right_width / 2;
			pointPath.setStrokingColor(rc, top_color).moveTo(x, corners.outer_top).lineTo(x, corners.outer_bottom).setWidth(base._right_width).stroke();
		}

		protected override void drawLeftBorderSolid(RenderingContext rc, AreaStack stack, Corners corners, FOColour left_color)
		{
			PointPath pointPath = base.startNewPath();
			int x = 0;
			FOColour top_color = left_color;
			bool hasTopBorder = false;
			bool hasBottomBorder = false;
			if (corners.outer_top != corners.inner_top)
			{
				hasTopBorder = true;
			}
			if (corners.outer_bottom != corners.inner_bottom)
			{
				hasBottomBorder = true;
			}
			int topClipOffset = this.getVerticalClipOffset(base._left_width, base._top_width);
			int bottomClipOffset = this.getVerticalClipOffset(base._left_width, base._bottom_width);
			if (allow_clipping)
			{
				if (hasTopBorder && hasBottomBorder)
				{
					pointPath.moveTo(corners.outer_left - base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_top - topClipOffset).lineTo(corners.outer_left - base._effective_clip_offset, corners.outer_top + topClipOffset).closeAndClip();
				}
				else if (hasTopBorder)
				{
					pointPath.moveTo(corners.outer_left - base._effective_clip_offset, corners.outer_bottom).lineTo(corners.inner_left + base._effective_clip_offset, corners.outer_bottom).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_top - topClipOffset).lineTo(corners.outer_left - base._effective_clip_offset, corners.outer_top + topClipOffset).closeAndClip();
				}
				else if (hasBottomBorder)
				{
					pointPath.moveTo(corners.outer_left - base._effective_clip_offset, corners.outer_bottom - bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.inner_bottom + bottomClipOffset).lineTo(corners.inner_left + base._effective_clip_offset, corners.outer_top).lineTo(corners.outer_left - base._effective_clip_offset, corners.outer_top).closeAndClip();
				}
			}
			// The line covers outer_left to outer_left + _left_width.
			x = corners.outer_left + base._left_width / 2;
			pointPath.setStrokingColor(rc, top_color).moveTo(x, corners.outer_top).lineTo(x, corners.outer_bottom).setWidth(base._left_width).stroke();
		}

		/// <summary>
		/// Static, so one value is shared by all instances; it starts true and nothing in this
		/// class changes it.
		/// </summary>
		private static bool allow_clipping = true;
	}
}
