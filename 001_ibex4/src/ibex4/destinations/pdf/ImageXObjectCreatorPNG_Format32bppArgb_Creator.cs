/*
 * Builds an image XObject for a 32-bit ARGB PNG. It uses the same PNG predictor decode parameters
 * as other PNGs and always the ICC default color space. Alpha is carried as a soft mask when the
 * image supplies one.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class ImageXObjectCreatorPNG_Format32bppArgb_Creator : ImageXObjectCreator {

		public BitmapImageXObject create(RenderingContext rc, LogicalImagePNG_Format32bppArgb image) {
			BitmapImageXObject xo = new BitmapImageXObject(0);

			addBasicElements(rc, xo, image);


			PrimitiveDictionary decode_parms = new PrimitiveDictionary();
			decode_parms.addEntry(Names.PREDICTOR, new PrimitiveInteger(15));
			decode_parms.addEntry(Names.COLUMNS, new PrimitiveInteger(image.getWidth()));
			decode_parms.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(image.getBitsPerComponent()));

			// Colors is 3 only when color is used without a palette, and 1 otherwise.
			if (image.getColorUsed() && !image.getPaletteUsed()) {
					decode_parms.addEntry(Names.COLORS, new PrimitiveInteger(3));
				} else {
					decode_parms.addEntry(Names.COLORS, new PrimitiveInteger(1));
				}

			xo.addEntry(Names.DECODEPARMS, decode_parms);



			xo.setColorSpaceToICCDefaultColorSpace(rc);


			writeSMask(rc, image, xo);

		 


			return xo;
		}


	}

}
