/*
 * Starts a rectangular clipping region for a block container. It pushes the graphics state and
 * applies the clip. A later PDFClippingRectPop pops that state and ends the region. The stored
 * rectangle is left unchanged, so writing again gives the same output.
 */
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

using ibex4.logical;
using ibex4.xml;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.utils;

namespace ibex4.destinations.pdf
{
    class PDFBlockContainerClippingRectPush : GraphicObject
    {

     private ClipRect _clip_rect = new ClipRect();

        public PDFBlockContainerClippingRectPush(int offset_start_edge, int offset_before_edge, int inline_p_d,
           int block_p_d
            ) 
        {
            _clip_rect.left = offset_start_edge;
            _clip_rect.inline_progression_dimension = inline_p_d;

            _clip_rect.top = offset_before_edge;
            _clip_rect.block_progression_dimension = block_p_d;
        }

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
                // work on a copy so the stored rectangle is left unchanged

                ClipRect _c = new ClipRect();
                _c.left = _clip_rect.left;
                _c.top = _clip_rect.top;
                _c.block_progression_dimension = _clip_rect.block_progression_dimension;
                _c.inline_progression_dimension = _clip_rect.inline_progression_dimension;
                
                // The corners are (left, -top) and (left+ipd, -top-bpd), mapped through the
                // transform. With left 1000, top 2000, ipd 5000, bpd 3000 and an identity
                // transform, one is (1000,-2000) and two is (6000,-5000). That gives width 5000
                // and height -2000-(-5000)=3000.
                if (_transform != null)
                {
                    int clipy = -_c.top - _c.block_progression_dimension;

                    XY one = new XY(_c.left, -_c.top);
                    XY two = new XY(_c.left + _c.inline_progression_dimension, clipy);

                    _transform.transformPoint(one);
                    _transform.transformPoint(two);

                    _c.left = one.ax;
                    _c.top = one.ay;

                    _c.inline_progression_dimension = two.ax - one.ax;
                    _c.block_progression_dimension = one.ay - two.ay;
                }

                ClippingPath p = new ClippingPath(rc);
                // The path does not push the graphics state itself, so the pushGraphicsState below
                // is the only push and must be matched by a single pop.
                p.dontPushGraphicsState()
                    .rect(_c.left, _c.top, _c.inline_progression_dimension, _c.block_progression_dimension).clip();
                
                pts.pushGraphicsState(rc);
                pts.renderGraphicsPath(rc, p, null);

               // IMPORTANT NO GRAPHICS STATE CHECKING
        }
    }
}
