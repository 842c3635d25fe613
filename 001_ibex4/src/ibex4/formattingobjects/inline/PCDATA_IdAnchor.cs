using ibex4.renderer;
using ibex4.logical;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// PCDATA_IdAnchor inserts a single character in the stream which has the appropriate
	/// id value, so it can be looked up later to calculate its page position.
	/// </summary>
	class PCDATA_IdAnchor : WordBase, IPDFWritable
	{
        /// <summary>
        /// Font size and page go to the base so the anchor character is handled like other word
        /// text and its page can be found later.
        /// </summary>
        public PCDATA_IdAnchor(RenderingContext rc, float fs, LogicalPage page) : base(rc, fs, page)
		{
		}
		
		public override IPDFWriter getWriter()
		{
            return base.getWriter();
        }

		/// <summary>
		/// Id anchors are never naturally breakable
		/// </summary>
		public override bool getIsWhitespace()
		{
			return false;
		}
	}
}
