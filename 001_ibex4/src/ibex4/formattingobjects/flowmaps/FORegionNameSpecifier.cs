/*
 * Holds a single region name in its REGION_NAME_REFERENCE property, the target-side counterpart of
 * FOFlowNameSpecifier.
 */
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.formattingobjects.flowmaps {
internal class FORegionNameSpecifier : FormattingObject {
    public FORegionNameSpecifier(RenderingContext rc) : base(rc) {
    }
    public FORegionNameSpecifier(RenderingContext rc, string regionName) : base(rc) {
        this.setProperty(Ids.REGION_NAME_REFERENCE, regionName);
    }
}
}
