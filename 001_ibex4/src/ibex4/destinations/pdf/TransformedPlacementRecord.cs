/*
 * Holds the corners of a placed box. Top-left comes from the start and before offsets with y
 * negated, and bottom-right adds width and height. Both corners pass through the word transform
 * when one is given.
 */
namespace ibex4.destinations.pdf
{
    using FOLine = ibex4.formattingobjects.FOLine;
    using XY = ibex4.logical.XY;

	internal class TransformedPlacementRecord
	{
		public TransformedPlacementRecord(int local_space_offset_start, int local_space_offset_before, float font_size, int width, int height, Transform word_transform)
		{
			_local_space_offset_start = local_space_offset_start;
			_local_space_offset_before = local_space_offset_before;
			_font_size = font_size;
			_width = width;
			_height = height;

			// Example: start 100, before 200, width 50, height 10 give top-left (100,-200) and
			// bottom-right (150,-210) before any transform.
			_top_left = new XY(_local_space_offset_start, - _local_space_offset_before);
			_bottom_right = new XY(_local_space_offset_start + _width, - _local_space_offset_before - _height);

			if (word_transform != null)
			{
				word_transform.transformPoint(_top_left);
				word_transform.transformPoint(_bottom_right);
			}
		}

		public XY getTopLeft()
		{
			return _top_left;
		}

		public XY getBottomRight()
		{
			return _bottom_right;
		}

		private int _local_space_offset_start;
		private int _local_space_offset_before;
		private int _width;
		private int _height;
		private float _font_size;

		private XY _top_left;
		private XY _bottom_right;
	}
}
