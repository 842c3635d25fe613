using System;
using ibex4.svg.nodes;
using ibex4.regularex;

namespace ibex4.svg.properties
{
	/// <summary>
	/// The clip attribute of an svg element: "auto" or rect(top, right, bottom, left) (SVG 1.1 14.3.5), the right and
	/// bottom offsets measured from the element's width and height, "auto" members meaning the edge itself.
	/// </summary>
	internal class ClipProperty : StringProperty
	{
		private SvgRect _rect;

		public ClipProperty(Node node) : base("clip", node, "auto", false)
		{
			if (m_value == null)
			{
				return;
			}
			string v = m_value.Trim();
			if (!v.StartsWith("rect(") || !v.EndsWith(")"))
			{
				return;
			}
			string[] parts = v.Substring(5, v.Length - 6).Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length != 4)
			{
				return;
			}
			float width = node.getWidth();
			float height = node.getHeight();
			float top = edge(parts[0], 0);
			float right = edge(parts[1], 0);
			float bottom = edge(parts[2], 0);
			float left = edge(parts[3], 0);
			_rect = new SvgRect(left, top, width - right - left, height - bottom - top);
		}

		private static float edge(string s, float auto)
		{
			if ("auto".Equals(s))
			{
				return auto;
			}
			s = s.Replace("px", "");
			try
			{
				return SvgRect.parseToFloat(s);
			}
			catch (FormatException)
			{
				return auto;
			}
		}

		public bool getIsAuto()
		{
			return _rect == null;
		}

		public bool getIsRect()
		{
			return _rect != null;
		}

		public SvgRect getRect()
		{
			return _rect;
		}
	}
}
