/*
 * Represents a region template in a page master that can link to two other templates, a start
 * extension and an end extension. Both links default to null until set and are returned unchanged.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.parser2;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.masters
{
    using ibex4.collections;
    using ibex4.logical;
    using ibex4.renderer;
    using ibex4.utils.helpers;


    internal class RegionTemplateInPageMaster : ObjectWithAttributes
    {
        private RegionTemplateInPageMaster _extension_region_start;
        private RegionTemplateInPageMaster _extension_region_end;

        public RegionTemplateInPageMaster(RenderingContext rc)
            : base(rc)
        {
        }


        public void setExtensionRegionStartTemplate(RegionTemplateInPageMaster extension)
        {
            this._extension_region_start = extension;
        }

        public void setExtensionRegionEndTemplate(RegionTemplateInPageMaster extension)
        {
            this._extension_region_end = extension;
        }


        public RegionTemplateInPageMaster getExtensionRegionTemplateStart()
        {
            return this._extension_region_start;
        }

        public RegionTemplateInPageMaster getExtensionRegionTemplateEnd()
        {
            return this._extension_region_end;
        }
    }
}
