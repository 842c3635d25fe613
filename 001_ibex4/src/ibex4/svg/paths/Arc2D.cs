namespace ibex4.svg.paths
{
	/// <summary>
	/// An elliptical arc: the bounding rectangle of its full ellipse, the start angle and the angular extent in degrees,
	/// and its closure (open, chord, pie). ArcIterator turns it into Bézier curves.
	/// </summary>
	internal class Arc2D
	{
		public float x;
		public float y;
		public float width;
		public float height;
		public float angleStart;
		public float angleExtent;
		public arc_types type;

		public Arc2D(float ax, float ay, float awidth, float aheight, float start, float extent, arc_types atype)
		{
			x = ax;
			y = ay;
			width = awidth;
			height = aheight;
			angleStart = start;
			angleExtent = extent;
			type = atype;
		}
	}
}
