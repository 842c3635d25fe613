/*
 * End marker for an inline. create attaches it to the parent, copies the inline's attributes
 * except space-end, recomputes traits and sizes it. Its width is the right padding plus the
 * end-border width when that border is retained.
 */
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.properties.generated;
using ibex4.renderer;
namespace ibex4.formattingobjects.inline 
{ 
	internal class InlineEndMarker : InlineMarker, IPDFWritable
	{
		public InlineEndMarker(RenderingContext rc, FOInline owner) : base(rc, owner) {}

		public static InlineEndMarker create(RenderingContext rc, BlockLevelNode parent, FOInline the_inline)
		{
			InlineEndMarker inlineEnd = new InlineEndMarker(rc, the_inline);
			inlineEnd.setParent(parent);
			
			inlineEnd.appendAttributesFrom(the_inline);
			inlineEnd.removeSpaceEndAttributes().calcTraits();
			inlineEnd.calculateWidth(rc, null);
			return inlineEnd;
		}

		public IPDFWriter getWriter()
		{
			// The marker itself writes nothing to the PDF.
			return NullWriter.getInstance();
		}

		protected override bool getAlwaysRetainEndBorder()
		{
			return true;
		}
		
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			// Padding 2000 with a retained end border of 500 gives 2500. content_ipd gets the same
			// value because the marker holds no content.
			allocation_ipd = padding_right;
			if (_retain_end_border)
			{
				allocation_ipd += getBorderWidthEnd();
			}

			content_ipd = allocation_ipd;
		}
	}
}
