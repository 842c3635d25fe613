/*
 * Builds an image XObject for an 8-bit GIF. The indexed flag is cleared, the ICC default color
 * space is used, and a soft mask is added when the image has one.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class ImageXObjectCreatorGIF_8bpp_Indexed : ImageXObjectCreator {

		public BitmapImageXObject create(RenderingContext rc, LogicalImageGIF image) {
			BitmapImageXObject xo = new BitmapImageXObject(0);

			addBasicElements(rc, xo, image);


			xo.setIsIndexed(false);

			xo.setColorSpaceToICCDefaultColorSpace(rc);

			writeSMask(rc, image, xo);

			return xo;
		}



	}

}
