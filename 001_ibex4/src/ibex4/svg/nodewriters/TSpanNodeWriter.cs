using System.Text;

using ibex4.formattingobjects.inline;
using ibex4.svg.brushes;
using ibex4.svg.nodes;
using ibex4.svg.paths;
using ibex4.svg.pens;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes the text of one tspan at the insertion point TextNodeWriter worked out for it (after bidi reordering
	/// its letters where it has them), filled with the fill brush and stroked with the stroke pen.
	/// </summary>
	internal class TSpanNodeWriter : NodeWriter
	{
		public TSpanNodeWriter() : base() { }

		public override void write(SvgRenderer r, Node node, int z_index, bool first_pass)
		{
			if (!(node is TSpanNode) || node is StyleNode)
			{
				return;
			}
			if (node.getZIndex() != z_index || !isDisplayed(node))
			{
				return;
			}
			TSpanNode tspan = (TSpanNode)node;

			string text = tspan.getBuffer();
			if (tspan.letters != null && tspan.letters.Count > 0)
			{
				StringBuilder sb = new StringBuilder();
				foreach (Letter letter in tspan.letters)
				{
					int cp = letter.code_point;
					if (cp > 0xFFFF && cp <= 0x10FFFF)
					{
						sb.Append(char.ConvertFromUtf32(cp));
					}
					else
					{
						sb.Append((char)cp);
					}
				}
				text = sb.ToString();
			}
			if (text == null || text.Length == 0)
			{
				return;
			}

			SvgPoint at = tspan.getInsertionPoint();
			if (at == null)
			{
				at = new SvgPoint(node.getX(), node.getY());
			}
			string decoration = node.getStringInherited("text-decoration", "none");

			IbexGraphicsPath path = new IbexGraphicsPath();
			path.addText(r.getRC(), node, at.x, at.y, text, true, decoration);
			if (path.empty())
			{
				return;
			}

			int pushed = clip(r, node);

			IIbexBrush brush = BrushFactory.make(node, "fill", Svg.FillOpacity);
			if (brush != null)
			{
				r.fillPath(node, brush, path, true);
			}
			IbexPen pen = PenFactory.make(node, "stroke", Svg.StrokeOpacity);
			if (pen != null)
			{
				r.strokePath(node, pen, path, true);
			}

			while (pushed > 0)
			{
				r.popTransform(node);
				pushed--;
			}
		}
	}
}
