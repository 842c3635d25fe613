using ibex4.collections;
using ibex4.formattingobjects.inline;

namespace ibex4.formattingobjects
{
/// <summary>
/// Pairs an inline word with the markers that precede it.
/// </summary>
internal class MarkerPosition {
	public InlineLevelNode word;
	public ExtendedList<object> precedding_markers;
}
}
