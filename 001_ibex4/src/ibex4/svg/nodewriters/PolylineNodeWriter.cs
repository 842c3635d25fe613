/*
 * Turns the points attribute into an open path of straight lines. The inherited fill-rule is set
 * only when it is nonzero or evenodd. The first pair is a move and each later pair is a line; a
 * subclass that returns true from getClosePath gets a closed shape.
 */
using System;
using System.Collections.Generic;

using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes a polyline element: lines through the points attribute ("x,y x,y ..."); PolygonNodeWriter closes the shape.
	/// </summary>
	internal class PolylineNodeWriter : NodeWriter
	{
		public PolylineNodeWriter() : base() { }

		protected virtual bool getClosePath()
		{
			return false;
		}

		public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
		{
			IbexGraphicsPath result = new IbexGraphicsPath();
			string fill_rule = node.getStringInherited("fill-rule", "nonzero");
			if (fill_rule == "nonzero" || fill_rule == "evenodd")
			{
				result.setFillRule(fill_rule);
			}

			List<float> coords = parsePoints(node.getString("points", ""));
			// With fewer than two pairs the empty path comes back, and the base write then draws
			// nothing.
			if (coords.Count < 4)
			{
				return result;
			}
			result.moveTo(coords[0], coords[1], MoveType.Absolute);
			// An odd trailing number has no partner and is dropped: "1,2 3,4 5" gives two points.
			for (int i = 2; i + 1 < coords.Count; i += 2)
			{
				result.lineTo(coords[i], coords[i + 1], MoveType.Absolute);
			}
			if (getClosePath())
			{
				result.closePath();
			}
			return result;
		}

		/// <summary>
		/// The numbers of a points list, separated by white space and/or commas (a sign also starts a number).
		/// </summary>
		private static List<float> parsePoints(string s)
		{
			List<float> ret = new List<float>();
			if (s == null)
			{
				return ret;
			}
			System.Text.StringBuilder number = new System.Text.StringBuilder();
			// Running one step past the end reads a space there, which flushes the last number.
			for (int i = 0; i <= s.Length; i++)
			{
				char c = i < s.Length ? s[i] : ' ';
				// A sign after digits starts a new number, but not after an exponent mark: "1,2-3"
				// gives 1, 2, -3 while "1e-5" stays one number.
				bool sign = (c == '-' || c == '+') && number.Length > 0 && number[number.Length - 1] != 'e' && number[number.Length - 1] != 'E';
				if (c == ' ' || c == ',' || c == '\t' || c == '\r' || c == '\n' || sign)
				{
					if (number.Length > 0)
					{
						// A token that does not parse as a float is dropped and the following
						// numbers shift into its place.
						try
						{
							ret.Add(SvgRect.parseToFloat(number.ToString()));
						}
						catch (FormatException)
						{
						}
						number.Length = 0;
					}
					if (sign)
					{
						number.Append(c);
					}
				}
				else
				{
					number.Append(c);
				}
			}
			return ret;
		}
	}
}
