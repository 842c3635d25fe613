/*
 * Zero-content inline node that stands for the start edge of an fo:inline on a line. It carries
 * the inline's start border and padding, and its width is just the start padding plus the start
 * border when that border is kept. Its start border is always kept, and output goes through the
 * shared start-marker writer.
 */
using ibex4.renderer;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;

namespace ibex4.formattingobjects.inline
{
	internal class InlineStartMarker : InlineStartOrContinueMarker, IPDFWritable
	{
		public InlineStartMarker(RenderingContext rc, FOInline owner)
			: base(rc, owner)
		{
			// The constructor copies the owner's attributes only when the owner has a border or
			// padding.
			if (owner != null)
			{
				// Only append the border / padding if there's actually some there to see.
				if (owner.GetHasProperty(PropertyConstant.BORDER)
					|| owner.GetHasProperty(PropertyConstant.PADDING))
				{
					appendAttributesFrom(owner);
				}
			}
		}

		public static InlineStartMarker create(
			RenderingContext rc,
			BlockLevelNode parent,
			FOInline the_inline
		)
		{
			InlineStartMarker marker = new InlineStartMarker(rc, the_inline);
			marker.setParent(parent);

			// Stole the border, padding etc...
			marker.appendAttributesFrom(the_inline);
			// Space-start attributes are removed so the marker takes up no leading space, and
			// traits are calculated again from the attributes that remain.
			marker.removeSpaceStartAttributes().calcTraits();

			// Things are a little different for a start marker.
			marker.calculateWidth(rc, null);
			return marker;
		}

		protected override bool getAlwaysRetainStartBorder()
		{
			return true;
		}

		public override void calculateWidth(ibex4.renderer.RenderingContext rc, InlineLevelNode previousOnLine)
		{
			// For example, padding_left 2000 and a kept start border of 500 give 2500 for both the
			// allocation and the content width.
			allocation_ipd = padding_left;
			if (_retain_start_border) allocation_ipd += getBorderStartWidth();
			content_ipd = allocation_ipd;
		}

		public virtual IPDFWriter getWriter()
		{
			return WriterFactory.inlineStartMarkerWriter;
		}
	}
}
