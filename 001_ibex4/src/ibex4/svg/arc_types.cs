/*
 * Names three arc shapes: open, chord, and pie.
 */
namespace ibex4.svg
{
	internal enum arc_types
	{
		open, chord, pie
	}
}
