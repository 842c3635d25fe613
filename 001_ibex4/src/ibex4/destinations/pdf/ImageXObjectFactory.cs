/*
 * Picks an image creator by the runtime type of the logical image and returns the XObject it
 * builds. It returns null for any type not listed.
 */
using ibex4;
using ibex4.destinations.pdf;
using ibex4.imageloaders;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
                class ImageXObjectFactory
        {
        /// <summary>
        /// A private constructor, so the class is used only through the static create method.
        /// </summary>
        private ImageXObjectFactory()
        {

        }

        public static XObject create(RenderingContext rc, LogicalImage image)
        {
            // The first matching branch wins. If one image type derives from another, its check
            // must come before the base type's check.
            if (image is LogicalImageJPEG)
            {
                return new ImageXObjectCreatorJPEG().create(rc, (LogicalImageJPEG)image);
            }
            else if (image is LogicalImagePNG_Format32bppArgb)
            {
                return new ImageXObjectCreatorPNG_Format32bppArgb_Creator().create(rc, (LogicalImagePNG_Format32bppArgb)image);
            }
            else if (image is LogicalImagePNG)
            {
                return new ImageXObjectCreatorPNG().create(rc, (LogicalImagePNG)image);
            }
            else if (image is LogicalImageGIF_8bpp_Indexed)
            {
                // The 8bpp indexed case is passed to its creator as a LogicalImageGIF.
                return new ImageXObjectCreatorGIF_8bpp_Indexed().create(rc, (LogicalImageGIF)image);
            }
            else if (image is LogicalImageGIF)
            {
                return new ImageXObjectCreatorGIF().create(rc, (LogicalImageGIF)image);
            }
            else if (image is LogicalImageBMP)
            {
                return new ImageXObjectCreatorBMP().create(rc, (LogicalImageBMP)image);
            }
            else if (image is VectorImage)
            {
                return new ImageXObjectCreatorVector().create(rc, (VectorImage)image);
            }
            else return null;
        }
    }
}
