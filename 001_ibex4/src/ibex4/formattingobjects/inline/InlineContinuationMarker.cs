using ibex4.destinations.pdf.writers;
using ibex4.logical;
using ibex4.renderer;
using ibex4.interfaces;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// InlineContinuationMarker is used for continuation lines for inline layout managers to
	/// box its placement and padding info
	/// </summary>
	class InlineContinuationMarker : InlineStartOrContinueMarker, IPDFWritable
	{
		public InlineContinuationMarker(RenderingContext rc, FOInline owner) : base(rc,owner)
		{
		}

		/// <summary>
		/// On a continuation line the marker takes only the start padding, plus the start border
		/// when _retain_start_border is set. E.g. padding 2 and border 1 give 3.
		/// </summary>
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			allocation_ipd = padding_left;
			if (_retain_start_border)
				allocation_ipd += getBorderStartWidth();

			// set content_ipd and content_bpd in case we have iterated to bpd limit of block-container,
			// and backed down to leave some content on each line
		    content_ipd = allocation_ipd;
		}

		public IPDFWriter getWriter()
		{
			// Continuation markers are written by the shared continuation start-marker writer.
			return WriterFactory.continuationStartMarkerWriter;
		}
	}
}
