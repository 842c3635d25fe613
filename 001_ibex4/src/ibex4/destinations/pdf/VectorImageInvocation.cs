/*
 * Draws a placed vector image into a PDF content stream through the text state. The size it passes
 * comes from raw-to-scaled ratios rather than from the scaled width and height. The ratios default
 * to 1 and can be set together or through chainable setters before writeAsPDF runs.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.imageloaders;
using ibex4.collections;
using ibex4.xml;
using ibex4.logical;
using ibex4.interfaces;

namespace ibex4.destinations.pdf
{
    internal class VectorImageInvocation : AbstractImageInvocation
    {
        private float _raw_to_scaled_ratio_width = 1f;
        private float _raw_to_scaled_ratio_height = 1f;

        public VectorImageInvocation(VectorImage image, Name image_name_ptr, PDFTransparencyGroupXObject group, int z_index, bool is_background_image)
            : base(image, image_name_ptr, group, z_index, is_background_image)
        {

        }
        public void setRawToScaledRatios(float w, float h)
        {
            _raw_to_scaled_ratio_width = w;
            _raw_to_scaled_ratio_height = h;
        }
        /// <summary>
        /// Returns this, so the width and height setters can be chained in one expression.
        /// </summary>
        public VectorImageInvocation setRawToScaledRatioWidth(float ratio_width)
        {
            _raw_to_scaled_ratio_width = ratio_width;
            return this;
        }
        public VectorImageInvocation setRawToScaledRatioHeight(float ratio_height)
        {
            _raw_to_scaled_ratio_height = ratio_height;
            return this;
        }
        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // Zero scaled sizes are filled in from the transparency group, or with 1000 when there
            // is none. The call below takes its size from the ratios instead.
            if (_scaled_height == 0)
            {
                if (m_pdfTransparencyGroup == null)
                {
                    _scaled_height = 1000;
                }
                else
                {
                    _scaled_height = m_pdfTransparencyGroup.getHeightMps();
                }
            }
            if (_scaled_width == 0)
            {
                if (m_pdfTransparencyGroup == null)
                {
                    _scaled_width = 1000;
                }
                else
                {
                    _scaled_width = m_pdfTransparencyGroup.getWidthMps();
                }
            }
            // Each ratio is multiplied by 1000 and truncated toward zero: 0.5 gives 500, 1.2345
            // gives 1234, and the default 1 gives 1000.
            pts.invokePossiblyClippedImage(rc, _image_name_pointer, getTransform(), (int)(_raw_to_scaled_ratio_width * 1000f), (int)(_raw_to_scaled_ratio_height * 1000f), _clippingArea);
        }
    }
}
