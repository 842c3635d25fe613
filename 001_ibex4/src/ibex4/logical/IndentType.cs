/*
 * Tells a start indent apart from an end indent.
 */
namespace ibex4.logical
{
    internal enum IndentType
    {
        Start,
        End
    }
}
