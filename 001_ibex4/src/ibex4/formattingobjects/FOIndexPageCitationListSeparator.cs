/*
 * Adds nothing to its base; the constructor just passes the rendering context up.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects {
    internal class FOIndexPageCitationListSeparator : FOInlineWithByteOffsetForIndexing {
        public FOIndexPageCitationListSeparator(RenderingContext rc) : base(rc) { }
    }
}
