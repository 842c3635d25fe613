/*
 * An ObjectWithAttributes whose only member is a constructor passing the RenderingContext to its
 * base.
 */
using ibex4.collections;
using ibex4.renderer;
using ibex4.logging;

namespace ibex4.xml.tags
{
    class LayoutMasterSet : ibex4.logical.ObjectWithAttributes
    {
        public LayoutMasterSet(RenderingContext rc) : base(rc)
        {
            
        }
    }
}
