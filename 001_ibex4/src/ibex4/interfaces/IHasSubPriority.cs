/*
 * Exposes two integer values, a sub-priority and a sub-sub-priority, for implementers to report.
 */
namespace ibex4.interfaces
{
	internal interface IHasSubPriority
	{
		int getSubPriority();
		int getSubSubPriority();
	}
}
