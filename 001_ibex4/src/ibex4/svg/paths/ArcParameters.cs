namespace ibex4.svg.paths
{
	/// <summary>
	/// The centre parameterisation of an SVG elliptical arc (SVG 1.1 F.6.5): corrected radii, centre, start angle and extent in degrees.
	/// </summary>
	internal class ArcParameters
	{
		public float CorrRx;
		public float CorrRy;
		public float Cx;
		public float Cy;
		public float AngleStart;
		public float AngleExtent;
	}
}
