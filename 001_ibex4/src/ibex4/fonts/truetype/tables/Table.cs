
/*
 * Declares Table, an internal class with no members, in the TrueType tables namespace.
 */
namespace ibex4.fonts.truetype.tables
{
    internal class Table
    {
    }
}
