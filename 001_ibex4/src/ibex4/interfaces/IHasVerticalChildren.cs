/*
 * Extends the child-access contract with a count of the children arranged vertically.
 */
namespace ibex4.interfaces
{
    internal interface IHasVerticalChildren : IHasChildren
    {
        int getCountOfVerticalChildren();
    }
}
