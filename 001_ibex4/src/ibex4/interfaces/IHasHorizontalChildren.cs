/*
 * Extends the child-access contract with a count of the children arranged horizontally.
 */
namespace ibex4.interfaces
{
    internal interface IHasHorizontalChildren : IHasChildren
    {
        int getCountOfHorizontalChildren();
	}
}
