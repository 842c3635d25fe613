using ibex4.formattingobjects;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// A text chunk (SVG 1.1 10.5): the tspans of a text element from one absolute x/y position to the next; text-anchor applies to each chunk.
	/// </summary>
	internal class TextChunk
	{
		public ExtendedList<TSpanNode> tspans = new ExtendedList<TSpanNode>();
	}
}
