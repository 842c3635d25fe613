using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Base of the runs that stand between words and at which a line may break: spaces
	/// (PCDATA_WordBreak) and the zero-width break and join characters derived from it.
	/// A line drops such runs at its start and end when they are whitespace.
	/// </summary>
	internal class PCDATA_WordBreakBase : PCDATA
	{
		public PCDATA_WordBreakBase(RenderingContext rc) : base(rc)
		{
		}

		public PCDATA_WordBreakBase(RenderingContext rc, float fs, LogicalPage page) : base(rc, fs, page)
		{
		}

		public override IPDFWriter getWriter()
		{
			return WriterFactory.wordBreakWriter;
		}

		/// <summary>
		/// The text this break stands for, as written in the source.
		/// </summary>
		public virtual string extractTextFromChildElements()
		{
			return getText();
		}
	}
}
