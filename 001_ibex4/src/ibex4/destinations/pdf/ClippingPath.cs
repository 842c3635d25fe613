using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// A PointPath that only sets a clipping region (for instance a rectangle
	/// followed by clip()); it paints nothing. TextState renders it directly
	/// inside its own graphics state push.
	/// </summary>
	internal class ClippingPath : PointPath
	{
		public ClippingPath(RenderingContext rc) : base(rc)
		{
		}
	}
}
