using ibex4.collections;
using ibex4.constants;
using ibex4.logical;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Places block-containers with absolute-position="absolute" or "fixed" (XSL 1.1 §7.6.1,
	/// §7.10): their top, right, bottom and left properties give the offsets of the container's
	/// edges from the content rectangle of the containing reference area (absolute) or of the
	/// region on the page (fixed). Width and height come from the container's own properties,
	/// or, when they are auto, from the space the offsets leave.
	/// </summary>
	internal static class AbstractPositioner
	{
		private const short PR_TOP = Ids.TOP;
		private const short PR_RIGHT = Ids.RIGHT;
		private const short PR_BOTTOM = Ids.BOTTOM;
		private const short PR_LEFT = Ids.LEFT;
		private const short PR_WIDTH = Ids.INLINE_PROGRESSION_DIMENSION;
		private const short PR_CONDITIONAL = 287;

		/// <summary>
		/// Position the container relative to the nearest reference area (or, with
		/// relative_to_region, relative to the region). When offsets_from_user is false the
		/// container is a rotated block-container in the normal flow, which the flow has
		/// already placed and sized, so it stays where it is.
		/// </summary>
		public static void positionAbsolute(AreaStack stack, FOBlockContainer bc, bool relative_to_region, bool offsets_from_user)
		{
			if (bc == null)
			{
				return;
			}
			if (!offsets_from_user)
			{
				return;
			}

			ObjectWithAttributes area = null;
			if (relative_to_region)
			{
				area = bc.getContainingRegion();
			}
			else
			{
				area = (stack != null) ? stack.getReferenceArea() : null;
				if (area == null || area == bc)
				{
					area = bc.getParent() == null ? null : bc.getParent().getContainingReferenceArea();
				}
			}
			place(stack, bc, area, relative_to_region);
		}

		/// <summary>
		/// absolute-position="fixed": the container is placed relative to the region it is in
		/// on the page where it occurs, once, as an absolutely positioned one is.
		/// </summary>
		public static void positionFixed(RenderingContext rc, AreaStack stack, FOBlockContainer bc)
		{
			positionAbsolute(stack, bc, true, true);
		}

		private static void place(AreaStack stack, FOBlockContainer bc, ObjectWithAttributes area, bool relative_to_region)
		{
			int area_width = (area != null) ? area.content_ipd : 0;
			int area_height = (area != null) ? area.content_block_progression_dimension : 0;

			int left = getOffset(bc, PR_LEFT, out bool has_left);
			int right = getOffset(bc, PR_RIGHT, out bool has_right);
			int top = getOffset(bc, PR_TOP, out bool has_top);
			int bottom = getOffset(bc, PR_BOTTOM, out bool has_bottom);

			int bp_inline = bc.getBorderAndPaddingInline();
			int bp_block = bc.getBorderAndPaddingBlock();

			// width: the inline-progression-dimension when given, else what the offsets leave
			Property width = bc.get(PR_WIDTH).get(PR_CONDITIONAL);
			if (width != null && !width.getIsAuto(bc))
			{
				bc.content_ipd = width.getMps(bc);
			}
			else
			{
				bc.content_ipd = area_width - left - right - bp_inline;
			}
			if (bc.content_ipd < 0)
			{
				bc.content_ipd = 0;
			}
			bc.allocation_ipd = bc.content_ipd + bp_inline;

			// height: block-progression-dimension when given, else fill between top and bottom
			int limit = bc.getBlockProgressionDimensionLimit();
			if (limit != int.MaxValue)
			{
				bc.content_block_progression_dimension = limit;
				bc.setBPDLocked(true);
			}
			else if (has_top && has_bottom)
			{
				bc.content_block_progression_dimension = System.Math.Max(0, area_height - top - bottom - bp_block);
				bc.setBPDLocked(true);
			}
			bc.allocation_block_progression_dimension = bc.content_block_progression_dimension + bp_block;

			int x;
			if (!has_left && has_right)
			{
				x = area_width - right - bc.allocation_ipd;
			}
			else
			{
				x = left;
			}
			int y;
			if (!has_top && has_bottom)
			{
				y = area_height - bottom - bc.allocation_block_progression_dimension;
			}
			else
			{
				y = top;
			}

			// the offsets of the container are relative to its parent: take off the parents'
			// distance from the area so that the container lands at x,y from the area
			bc.allocation_offset_left_edge = 0;
			bc.allocation_offset_top_edge = 0;
			int parents_h = bc.getCumulativeOffsetFromReferenceArea(stack, true, relative_to_region, false);
			int parents_v = bc.getCumulativeOffsetFromReferenceArea(stack, false, relative_to_region, false);

			bc.allocation_offset_left_edge = x - parents_h;
			bc.allocation_offset_top_edge = y - parents_v;
			bc.content_offset_left_edge = bc.getBorderAndPaddingStart();
			bc.content_offset_top_edge = bc.getBorderAndPaddingBefore();

			// reference-orientation turns the content inside the placed container, as the flow does
			// for an unpositioned one: the content's origin moves to the corner that becomes its top
			// left, and at 90 and 270 its inline and block sizes swap
			int inline_size = bc.content_ipd;
			int block_size = bc.content_block_progression_dimension;
			bc.content_origin_offset_x = bc.content_offset_left_edge;
			bc.content_origin_offset_y = bc.content_offset_top_edge;
			switch (bc.getRotationDegreesChecked())
			{
				case 90:
					bc.content_rotation_ccw_degrees = 90f;
					bc.content_origin_offset_y += block_size;
					bc.content_ipd = block_size;
					bc.content_block_progression_dimension = inline_size;
					break;
				case 180:
					bc.content_rotation_ccw_degrees = 180f;
					bc.content_origin_offset_x += inline_size;
					bc.content_origin_offset_y += block_size;
					break;
				case 270:
					bc.content_rotation_ccw_degrees = 270f;
					bc.content_origin_offset_x += inline_size;
					bc.content_ipd = block_size;
					bc.content_block_progression_dimension = inline_size;
					break;
			}
		}

		private static int getOffset(ObjectWithAttributes bc, short id, out bool specified)
		{
			specified = false;
			if (!bc.GetHasProperty(id))
			{
				return 0;
			}
			Property p = bc.get(id);
			if (p == null || p.getIsAuto(bc))
			{
				return 0;
			}
			specified = true;
			return p.getMps(bc);
		}
	}
}
