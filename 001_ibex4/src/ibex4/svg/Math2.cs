using System;

namespace ibex4.svg
{
	/// <summary>
	/// Trigonometry helpers for the SVG geometry: Acos clamped to [-1,1] (rounding can push a cosine past it), degree/radian conversion.
	/// </summary>
	internal static class Math2
	{
		public static double Acos(double d)
		{
			if (d > 1.0)
			{
				d = 1.0;
			}
			else if (d < -1.0)
			{
				d = -1.0;
			}
			return Math.Acos(d);
		}

		public static double Tan(double radians)
		{
			return Math.Tan(radians);
		}

		public static double toDegrees(double radians)
		{
			return radians * 180.0 / Math.PI;
		}

		public static double toRadians(double degrees)
		{
			return degrees * Math.PI / 180.0;
		}
	}
}
