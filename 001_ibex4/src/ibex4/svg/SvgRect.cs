using System;
using System.Globalization;

namespace ibex4.svg
{
	/// <summary>
	/// A rectangle in SVG user space (x, y, width, height); also parses and formats the numbers of SVG attributes
	/// (invariant culture, so "1.5" reads the same everywhere).
	/// </summary>
	internal class SvgRect
	{
		private float _x;
		private float _y;
		private float _width;
		private float _height;

		public SvgRect(float x, float y, float width, float height)
		{
			_x = x;
			_y = y;
			_width = width;
			_height = height;
		}

		public float getX()
		{
			return _x;
		}

		public float getY()
		{
			return _y;
		}

		public float getWidth()
		{
			return _width;
		}

		public float getHeight()
		{
			return _height;
		}

		/// <summary>
		/// Reads an SVG number ("12", "-1.5", "3e2", ".5"); throws FormatException where it is not one.
		/// </summary>
		public static float parseToFloat(string s)
		{
			if (s == null)
			{
				throw new FormatException("no number");
			}
			return float.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes a number the way PDF and SVG read it: '.' as decimal point, no exponent, at most 5 decimals.
		/// </summary>
		public static string parseToString(float f)
		{
			if (float.IsNaN(f) || float.IsInfinity(f))
			{
				return "0";
			}
			if (Math.Abs(f) >= 1e15f)
			{
				return ((double)f).ToString("0", CultureInfo.InvariantCulture);
			}
			// decimal keeps the float's own digits (no 1.100000023 from widening to double)
			return Math.Round((decimal)f, 5).ToString("0.#####", CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return "[" + parseToString(_x) + " " + parseToString(_y) + " " + parseToString(_width) + " " + parseToString(_height) + "]";
		}
	}
}
