/*
 * A named FOInlineWithByteOffsetForIndexing subtype whose constructor only forwards the rendering
 * context.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects {
    internal class FOIndexPageCitationRangeSeparator : FOInlineWithByteOffsetForIndexing {
        public FOIndexPageCitationRangeSeparator(RenderingContext rc) : base(rc) { }
    }
}
