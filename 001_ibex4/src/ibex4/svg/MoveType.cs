/*
 * Marks a movement as absolute or relative.
 */
namespace ibex4.svg
{
    internal enum MoveType
    {
        Absolute,
        Relative
    }
}
