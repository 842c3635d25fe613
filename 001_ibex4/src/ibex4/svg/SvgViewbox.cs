namespace ibex4.svg
{
	/// <summary>
	/// The viewBox of an svg or symbol element: min-x, min-y, width, height in user units.
	/// </summary>
	internal class SvgViewbox
	{
		public float min_x;
		public float min_y;
		public float width;
		public float height;

		public SvgViewbox(float aMinX, float aMinY, float aWidth, float aHeight)
		{
			min_x = aMinX;
			min_y = aMinY;
			width = aWidth;
			height = aHeight;
		}

		/// <summary>
		/// A viewBox of zero or negative width or height disables rendering of the element (SVG 1.1 7.7).
		/// </summary>
		public bool getIsEmpty()
		{
			return width <= 0 || height <= 0;
		}

		/// <summary>
		/// Parses "min-x min-y width height" (spaces and/or commas); null where it has not four numbers.
		/// </summary>
		public static SvgViewbox parse(string s)
		{
			if (s == null)
			{
				return null;
			}
			string[] parts = s.Split(new char[] { ' ', ',', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 4)
			{
				return null;
			}
			try
			{
				return new SvgViewbox(SvgRect.parseToFloat(parts[0]), SvgRect.parseToFloat(parts[1]), SvgRect.parseToFloat(parts[2]), SvgRect.parseToFloat(parts[3]));
			}
			catch (System.FormatException)
			{
				return null;
			}
		}
	}
}
