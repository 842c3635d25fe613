using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.paths;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes an ellipse element: radii rx, ry about cx, cy; nothing where a radius is not positive.
	/// </summary>
	internal class EllipseNodeWriter : NodeWriter
	{
		public EllipseNodeWriter() : base() { }

		public override IbexGraphicsPath getGraphicsPath(RenderingContext rc, Node node)
		{
			IbexGraphicsPath result = new IbexGraphicsPath();
			float rx = length(node, "rx", 0);
			float ry = length(node, "ry", 0);
			if (rx <= 0 || ry <= 0)
			{
				return result;
			}
			float cx = length(node, "cx", 0);
			float cy = length(node, "cy", 0);
			// the renderer draws the ellipse about the origin of a frame moved to its centre
			result.setPreTranslate(cx, cy);
			result.ellipse(0, 0, rx, ry, cx, cy);
			return result;
		}
	}
}
