/*
 * Draws a placed bitmap image into a PDF content stream through the text state, after making sure
 * it has a non-zero drawing size. writeAsPDF fills in whichever of the inherited scaled width and
 * height is still zero. It then hands the image name, transform, size and clip area to
 * invokePossiblyClippedImage.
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
    internal class BitmapInvocation : AbstractImageInvocation
    {
        public BitmapInvocation(LogicalImage image, Name image_name_pointer, PDFTransparencyGroupXObject group, int z_index, bool is_background_image)
            : base(image, image_name_pointer, group, z_index, is_background_image)
        {
        }
        
        public override void writeAsPDF(RenderingContext rc, TextState pts)
        {
            // A zero size counts as unset. It falls back to the transparency group's size when
            // there is a group, and to 1000 otherwise.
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
            pts.invokePossiblyClippedImage(rc, _image_name_pointer, getTransform(), _scaled_width, _scaled_height, _clippingArea);
        }
    }
}
