/*
 * Zero-width inline that stands in for a wrapper. Both width methods force its width to 0, and it
 * renders even when empty if it carries an id or index-key, so PDFWrapperPlaceholderInlineWriter
 * can collect them.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
    internal class FOWrapper_Placeholder_Inline : InlineLevelNode,IPDFWritable {
        public FOWrapper_Placeholder_Inline(RenderingContext rc) : base(rc) { }

        public override bool getRenderEvenIfEmpty() {
            if (GetHasProperty(Property.ID) || GetHasProperty(Property.INDEX_KEY)) return true;
            return base.getRenderEvenIfEmpty();
        }
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) {
            this.allocation_ipd = 0;
            this.content_ipd = 0;
        }
        public override int recalculateWidth() {
            this.allocation_ipd = 0;
            return this.allocation_ipd;
        }
        /// <summary>
        /// Visits only itself, without push or pop around the call.
        /// </summary>
        public override void accept(IVisitor visitor) {
            visitor.visit(this);
        }
        /// <summary>
        /// Returns a new writer on every call.
        /// </summary>
        public IPDFWriter getWriter() => new PDFWrapperPlaceholderInlineWriter();
    }
}
