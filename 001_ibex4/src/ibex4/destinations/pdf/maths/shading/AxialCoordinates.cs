/*
 * Holds the start and end points of an axial gradient, copied from a brush; a null brush leaves
 * all four at zero.
 */
using ibex4.collections;
using ibex4.svg.brushes;

namespace ibex4.destinations.pdf.maths.shading
{
	class AxialCoordinates
	{
		public float x1;
		public float y1;
		public float x2;
		public float y2;

		public AxialCoordinates(IbexGradientBrush brush)
		{
			if (brush == null)
			{
			}
			else
			{
				this.x1 = brush.x1;
				this.x2 = brush.x2;
				this.y1 = brush.y1;
				this.y2 = brush.y2;
			}
		}

	}
}
