/*
 * Builds a DeviceGray image XObject for a soft mask.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class ImageXObjectCreator_SMask : ImageXObjectCreator {
		public BitmapImageXObject create(RenderingContext rc, LogicalImageSMask image) {
			BitmapImageXObject xo = new BitmapImageXObject(0);

			// Interpolation is switched off on the mask image before addBasicElements reads it, so
			// no Interpolate entry is written.
			image.setInterpolate(false);


			addBasicElements(rc, xo, image);

			xo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);


			return xo;
		}


	}

}
