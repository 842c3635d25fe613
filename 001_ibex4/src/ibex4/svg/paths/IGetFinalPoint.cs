/*
 * Lets an implementer report its final point as an SvgPoint.
 */
namespace ibex4.svg.paths
{
	internal interface IGetFinalPoint
	{
		SvgPoint getFinalPoint();
	}
}
