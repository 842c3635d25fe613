/*
 * Base class that gives tags protected shortcuts to FolioPrefixHelper, each forwarding an offset
 * and the context: one reads folio prefix XML and one reads folio suffix XML.
 */
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects;
using ibex4.logging;

namespace ibex4.xml.tags
{
    abstract class TagWithFolioPrefixSupport : Tag   
    {
        protected void readXMLFromFolioPrefix(RenderingContext rc, long offset, XMLContext context)
        {
            FolioPrefixHelper.readXMLFromFolioPrefix(rc, offset, context);
        }
        protected void readXMLFromFolioSuffix(RenderingContext rc, long offset, XMLContext context)
        {
            FolioPrefixHelper.readXMLFromFolioSuffix(rc, offset, context);
        }
    }
}
