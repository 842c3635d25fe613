/*
 * SubRegion subtype that adds no behavior and passes the context to its base.
 */
using ibex4.renderer;

namespace ibex4.regions {
    internal class MainReferenceArea : SubRegion {
        public MainReferenceArea(RenderingContext rc)
            : base(rc) {
        }
    }
}
