/*
 * A subtype with no members of its own beyond a forwarding constructor.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects {
    internal class FOIndexPageNumberSuffix : FOInlineWithByteOffsetForIndexing {
        public FOIndexPageNumberSuffix(RenderingContext rc) : base(rc) { }
    }
}
