/*
 * Builds an image XObject for a BMP image. The base class supplies the common entries, and the
 * color space depends on whether the image uses a palette, uses color, or neither.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.destinations.pdf {
	class ImageXObjectCreatorBMP : ImageXObjectCreator {

		public BitmapImageXObject create(RenderingContext rc, LogicalImageBMP image) {
			BitmapImageXObject xo = new BitmapImageXObject(0);

			addBasicElements(rc, xo, image);

			PrimitiveArrayExpandable colorspace = new PrimitiveArrayExpandable();


			// A 1-bit image gets DeviceGray and any other depth gets DeviceRGB. This array is used
			// only in the palette case below.
			if (image.getBitsPerComponent() == 1) {
					colorspace.add(Names.DEVICEGRAY);
				} else {
					colorspace.add(Names.DEVICERGB);
				}

			int size = image.getMapSize();

			ImageColorSpace map_stream = new ImageColorSpace();
			byte[] color_data = image.getColorData();
			if (color_data != null) {
					map_stream.append(image.getColorData());
				}


			// With a palette, the array color space is used and the color map stream is added as
			// an additional object. Color without a palette uses the ICC default. Anything else
			// gets DeviceGray.
			if (image.getPaletteUsed()) {

				xo.addEntry(Names.COLORSPACE, colorspace);
				xo.addAdditionalObject(map_stream);   // we can't write now, because we don't know the number of them

			} else if (image.getColorUsed()) {

					xo.setColorSpaceToICCDefaultColorSpace(rc);

			} else if ((image.getPaletteUsed() == false) && (image.getColorUsed() == false)) {
					xo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
				}


			return xo;
		}

	
	}

}
