/*
 * Adds nothing to FOInline beyond a constructor taking the rendering context.
 */
using ibex4.collections;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
    internal class FOBidiOverride : FOInline {
        public FOBidiOverride(RenderingContext rc) : base(rc) { }
    }
}
