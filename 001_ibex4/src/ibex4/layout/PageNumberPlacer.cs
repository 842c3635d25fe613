/*
 * Places a page number through TextTransformElementPlacer, so its PCDATA gets text-transform
 * applied, using the shared pagenumber behaviour.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.layout {
    /// <summary>
    /// Place PageNumber
    /// </summary>
    class PageNumberPlacer : TextTransformElementPlacer {
        
        public PageNumberPlacer()  : base(Behaviours.pagenumber) {
        }
    }
}
