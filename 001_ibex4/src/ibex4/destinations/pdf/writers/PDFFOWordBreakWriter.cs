using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Writes a word break (the space between two words). A break takes up room on
	/// its line but normally draws nothing: its text is written only where the break
	/// asks for it (it is underlined, overlined or struck through, so the line runs
	/// on under the space, or it is set in a symbol font). Its ids are collected
	/// and, inside an fo:basic-link, it joins the link's area either way.
	/// </summary>
	internal class PDFFOWordBreakWriter : PDFFOWordWriter
	{
		public PDFFOWordBreakWriter()
		{
		}

		protected override bool getShouldWriteText(RenderingContext rc, InlineLevelNode word)
		{
			WordBase wb = word as WordBase;
			if (wb == null)
			{
				return false;
			}
			return wb.getShouldCreateTextObject(rc);
		}
	}
}
