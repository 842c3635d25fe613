/*
 * Selects the start, middle or end marker placement point of a host.
 */
namespace ibex4.svg.nodewriters
{
	internal enum marker_position
	{
		start,mid,end
	}
}
