using System;

namespace ibex4.utils
{
	/// <summary>
	/// The geometry of a border box, in millipoints, in the coordinates of the containing
	/// area (y grows upwards): the outer edges of the borders, their inner edges (the padding
	/// edge), the lines half way between (where a stroked border is centred), and the radii
	/// of rounded corners.
	/// </summary>
	internal class Corners
	{
		public int outer_left;
		public int outer_right;
		public int outer_top;
		public int outer_bottom;

		public int inner_left;
		public int inner_right;
		public int inner_top;
		public int inner_bottom;

		public int middle_left;
		public int middle_right;
		public int middle_top;
		public int middle_bottom;

		public int radius_top_left;
		public int radius_top_right;
		public int radius_bottom_left;
		public int radius_bottom_right;

		public Corners()
		{
		}
	}
}
