using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes a line element: from x1, y1 to x2, y2 (a line is only stroked; it encloses nothing to fill).
	/// </summary>
	internal class LineNodeWriter : NodeWriter
	{
		public LineNodeWriter() : base() { }

		public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
		{
			IbexGraphicsPath result = new IbexGraphicsPath();
			result.moveTo(length(node, "x1", 0), length(node, "y1", 0), MoveType.Absolute);
			result.lineTo(length(node, "x2", 0), length(node, "y2", 0), MoveType.Absolute);
			return result;
		}
	}
}
