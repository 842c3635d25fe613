/*
 * Inherits its byte-offset storage unchanged; the constructor only forwards the context.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects {
    internal class FOIndexPageNumberPrefix : FOInlineWithByteOffsetForIndexing {
        public FOIndexPageNumberPrefix(RenderingContext rc) : base(rc) { }
    }
}
