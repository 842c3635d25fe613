using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes a circle element: a circle of radius r about cx, cy; nothing where r is not positive.
	/// </summary>
	internal class CircleNodeWriter : NodeWriter
	{
		public CircleNodeWriter() : base() { }

		public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
		{
			IbexGraphicsPath result = new IbexGraphicsPath();
			float r = length(node, "r", 0);
			if (r <= 0)
			{
				return result;
			}
			float cx = length(node, "cx", 0);
			float cy = length(node, "cy", 0);
			result.circle(cx, cy, r);
			return result;
		}
	}
}
