/*
 * Starts a rectangular clipping region, much like the block container version but with an invert
 * flag. It pushes the graphics state and renders the clip path. A matching PDFClippingRectPop ends
 * the region.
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
    class PDFClippingRectPush : GraphicObject
    {
        private bool _invert;
        private ClipRect _clip_rect = new ClipRect();

        public PDFClippingRectPush(int offset_start_edge, int offset_before_edge, int inline_p_d,
           int block_p_d,
            bool invert
            ) 
        {
            _clip_rect.left = offset_start_edge;
            _clip_rect.inline_progression_dimension = inline_p_d;

            _clip_rect.top = offset_before_edge;
            _clip_rect.block_progression_dimension = block_p_d;
            _invert = invert;
        }

        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // With a transform, the corners (left, -top) and (left+ipd, clipy_2) are mapped
            // through it, and the results are written back into _clip_rect.
            if (_transform != null)
            {
                int clipy_2 = -_clip_rect.top - _clip_rect.block_progression_dimension;
                // Invert flips the sign of the lower y. For top 2000 and bpd 3000, clipy_2 is
                // -5000, or 5000 when inverted.
                if (_invert)
                {
                    clipy_2 *= -1;
                }

                XY one = new XY(_clip_rect.left, -_clip_rect.top);
                XY two = new XY(_clip_rect.left + _clip_rect.inline_progression_dimension, clipy_2);

                _transform.transformPoint(one);
                _transform.transformPoint(two);

                _clip_rect.left = one.ax;
                _clip_rect.top = one.ay;

                _clip_rect.inline_progression_dimension = two.ax - one.ax;
                _clip_rect.block_progression_dimension = one.ay - two.ay;
            }

            ClippingPath p = new ClippingPath(rc);
            // dontPushGraphicsState leaves the single push on the next line as the one that the
            // pop must undo.
            p.dontPushGraphicsState()
                .rect(_clip_rect.left, _clip_rect.top, _clip_rect.inline_progression_dimension, _clip_rect.block_progression_dimension)
                .clip();

            pts.pushGraphicsState(rc);
            pts.renderGraphicsPath(rc, p, null);

        }
    }
     

}
