using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.interfaces
{
    /// <summary>
    /// This is for combinators, that is objects that have a child, or possibly
    /// many children.
    /// </summary>
    internal interface IHasChildren
    {
        ObjectWithAttributes getLastChild();

        /// <returns></returns>
        ObjectWithAttributes getFirstChild();

        /// <returns></returns>
        int getCountOfChildren();

		void remove_last();
    }
}
