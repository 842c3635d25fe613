using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.logical;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// Footnote anchors are bits of text which appear in lines, as a handle to the
	/// content of the footnote body which is not in the line itself but rather in
	/// the test being retained.
	///
	/// FootnoteAnchor thus represent a simple PCDATA which happens to know its
	/// footnote number.
	/// </summary>
	class PCDATA_FootnoteAnchor : PCDATA, IPDFWritable
	{
        /// <summary>
        /// Fixed at construction; there is no setter.
        /// </summary>
        private int _footnoteNumber;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="rc">The rendering context.</param>
		/// <param name="fs">The font size.</param>
		/// <param name="page">the page.</param>
		/// <param name="footnoteNumber">The footnote number.</param>
		public PCDATA_FootnoteAnchor(RenderingContext rc, float fs, LogicalPage page, int footnoteNumber) : base(rc, fs, page)
		{
            _footnoteNumber = footnoteNumber;
		}

		/// <summary>
		/// Footnote anchors are never naturally breakable
		/// </summary>
		public override bool getIsWhitespace()
		{
			return false;
		}

        public int getFootnoteNumber()
		{
			return _footnoteNumber;
		}
		
		public override IPDFWriter getWriter()
		{
			// An anchor with no letters has nothing to draw, so the shared NullWriter replaces the
			// text writer.
			if (getLetterCount() == 0)
				return NullWriter.getInstance();
			return base.getWriter();
        }
	}
}
