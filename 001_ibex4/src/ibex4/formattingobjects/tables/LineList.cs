/*
 * List type that adds nothing to ExtendedList of objects.
 */
using ibex4.collections;

namespace ibex4.formattingobjects.tables
{

internal class LineList : ExtendedList<object>
{
}

}
