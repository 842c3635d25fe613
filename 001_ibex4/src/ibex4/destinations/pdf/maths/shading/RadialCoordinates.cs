/*
 * Plain data holder with five public float fields and no behaviour.
 */
using ibex4.collections;

namespace ibex4.destinations.pdf.maths.shading
{
	class RadialCoordinates
	{
		public float fx;
		public float fy;
		public float cx;
		public float cy;
		public float cr;
	}
}
