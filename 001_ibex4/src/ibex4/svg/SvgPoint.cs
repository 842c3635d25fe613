namespace ibex4.svg
{
	/// <summary>
	/// A point in SVG user space.
	/// </summary>
	internal class SvgPoint
	{
		public float x;
		public float y;

		public SvgPoint()
		{
		}

		public SvgPoint(float ax, float ay)
		{
			x = ax;
			y = ay;
		}

		public override string ToString()
		{
			return "(" + SvgRect.parseToString(x) + "," + SvgRect.parseToString(y) + ")";
		}
	}
}
