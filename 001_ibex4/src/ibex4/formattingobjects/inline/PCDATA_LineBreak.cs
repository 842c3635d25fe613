using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Automatically generated break when the NL (U+000A) character is found
	/// </summary>
	internal class PCDATA_LineBreak : WordBase, IPDFWritable
	{
		/// <summary>
		/// This form passes a font size and page on to WordBase; the other passes only the context.
		/// </summary>
		public PCDATA_LineBreak( RenderingContext rc, float fontSize, LogicalPage page)
			: base( rc,fontSize,page) {}

		public PCDATA_LineBreak( RenderingContext rc)
			: base(rc) {}


		/// <summary>
		/// Always false, whatever the context passed in.
		/// </summary>
		public override bool getShouldCreateTextObject(RenderingContext rc)
		{
			// linebreaks are never drawn!
			return false;
		}

		/// <summary>
		/// Uses the same writer as ordinary words, although getShouldCreateTextObject always
		/// returns false for a break.
		/// </summary>
		public override IPDFWriter getWriter()
		{
			return WriterFactory.wordWriter;
		}

		/// <summary>
		/// See description in FObj
		/// </summary>
		/// <returns></returns>
		public override bool getNaturalLanguageBreaksKeepWithNext ()
		{
			// Now inconsequential, because this is a global knuth-plass element
			return false;
		}


		/// <summary>
		/// See description in FObj
		/// </summary>
		/// <returns></returns>
		public override bool getNaturalLanguageBreaksKeepWithPrev ()
		{
			// Now inconsequential, because this is a global knuth-plass element
			return false;
		}
	}

}
