using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.parser;
using ibex4.utils;

namespace ibex4.interfaces
{
    internal interface IHorizontalChildren
    {
        /// <summary>
        /// Returns the children that have to be laid out side-by-side, for example
        /// the columns in a table.
        /// </summary>
		ExtendedList<object> getHorizontalChildren();
    }
}
