/*
 * An FOInline subclass that only forwards the rendering context to its base.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
    internal class FOInlineIdAnchor : FOInline {
        public FOInlineIdAnchor(RenderingContext rc) : base(rc) { }
    }
}
