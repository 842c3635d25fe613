using ibex4.renderer;
using ibex4.svg.nodewriters;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// That these respond to the marker protocol.
	/// </summary>
	internal interface IMarkerHost
	{
		/// <summary>
		/// Gets the placement point of the marker for the given position.
		/// </summary>
		/// <returns></returns>
		SvgPoint getMarkerPlacementPoint(RenderingContext rc, marker_position position);
		/// <summary>
		/// Angle the marker at the end of the host's path is oriented to.
		/// </summary>
		float getOrientEndAngle();
		/// <summary>
		/// Angle for the marker at the start of the path.
		/// </summary>
		float getOrientStartAngle();
	}
}
