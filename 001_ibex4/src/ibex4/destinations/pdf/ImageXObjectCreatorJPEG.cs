/*
 * Builds an image XObject for a JPEG. A device color space is chosen from the image's color space,
 * and CMYK data is inverted through a Decode array.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class ImageXObjectCreatorJPEG : ImageXObjectCreator {

		public BitmapImageXObject create(RenderingContext rc, LogicalImageJPEG image) {
			BitmapImageXObject xo = new BitmapImageXObject(0);

			addBasicElements(rc, xo, image);


			Name color_space_name = null;

            // Any color space not listed falls back to DeviceRGB.
            switch (image.getColorSpace()) {
            case constants.eColorSpace.DEVICEGRAY: color_space_name = Names.DEVICEGRAY; break;
            case constants.eColorSpace.DEVICERGB: color_space_name = Names.DEVICERGB; break;
            case constants.eColorSpace.DEVICECMYK: color_space_name = Names.DEVICECMYK; break;
            default:
					color_space_name = Names.DEVICERGB;
				break;
			}

			// Decode [1 0 1 0 1 0 1 0] maps each of the four CMYK components from 1 down to 0,
			// which inverts them.
			if (image.getColorSpace() == constants.eColorSpace.DEVICECMYK) {
				int[] decode = { 1, 0, 1, 0, 1, 0, 1, 0};
				PrimitiveArrayOfInts ints = new PrimitiveArrayOfInts(decode);
				xo.addEntry(Names.DECODE, ints);
			}


			int size = image.getMapSize();

			ImageColorSpace map_stream = new ImageColorSpace();
			byte[] color_data = image.getColorData();
			if (color_data != null) {
					map_stream.append(image.getColorData());
				}


			// The device color space name is used only with a palette. Color without a palette
			// takes the ICC default, and anything else gets DeviceGray.
			if (image.getPaletteUsed()) {

				xo.addEntry(Names.COLORSPACE, color_space_name);
				xo.addAdditionalObject(map_stream);   // we can't write now, because we don't know the number of them

			} else if (image.getColorUsed()) {

					xo.setColorSpaceToICCDefaultColorSpace(rc);


			} else {
				if ((image.getPaletteUsed() == false) && (image.getColorUsed() == false)) {
						xo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);
					}
			}

		 


			return xo;
		}


	}

}
