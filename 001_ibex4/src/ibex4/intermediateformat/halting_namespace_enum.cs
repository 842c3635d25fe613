/*
 * Sorts a namespace into one of three values: fo, ibex, or any other namespace.
 */
namespace ibex4.intermediateformat
{
    internal enum halting_namespace_enum
    {
        fo = 0,
        ibex = 1,
        other = 2,
    }
}
