/*
 * Shared base for the creators that turn a loaded image into a PDF image XObject. addBasicElements
 * fills the common entries and hands the pixel data and color flags to the XObject; the common
 * entries are type, subtype, interpolation, masks, size, bit depth and filter. Each subclass then
 * sets its own color space. writeSMask builds a soft mask as a separate XObject and links it to
 * the image by indirect reference. Color-key and alpha masks are written only for 8 bits per
 * component.
 */
using System;

using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;


namespace ibex4.destinations.pdf {

	abstract class ImageXObjectCreator {


		/// <summary>
		/// Positions of each channel's minimum and maximum in the RGB color-key array, laid out as
		/// min,max pairs: red, then green, then blue.
		/// </summary>
		private const int RED_MIN = 0;
		private const int RED_MAX = 1;
		private const int GREEN_MIN = 2;
		private const int GREEN_MAX = 3;
		private const int BLUE_MIN = 4;
		private const int BLUE_MAX = 5;

		/// <summary>
		/// The same min,max pair layout for the eight CMYK values, in the order C, M, Y, K.
		/// </summary>
		private const int C_MIN = 0;
		private const int C_MAX = 1;
		private const int M_MIN = 2;
		private const int M_MAX = 3;
		private const int Y_MIN = 4;
		private const int Y_MAX = 5;
		private const int K_MIN = 6;
		private const int K_MAX = 7;










		/// <summary>
		/// Writes a color-key Mask array of min/max pairs, one pair per channel. Any maximum below
		/// its minimum is raised to the minimum on the mask object itself, so every range holds at
		/// least one value. For example, red min 200 and max 100 becomes 200..200. Mask types other
		/// than RGB and CMYK add nothing.
		/// </summary>
		private void addColorMask(BitmapImageXObject xo, LogicalImage image, int bitsPer) {

			if (image.hasColorMask()) {
				ImageMask ma = image.getColorMask();

				// Images that are not 8 bits per component only log a warning and get no Mask
				// entry.
				if (bitsPer != 8) {
						Logger.getLogger().warning("image does not have 8 bits per pixel, cannot use mask");
					} else {
					if (ma is ImageMaskRGB) {
						ImageMaskRGB bma = (ImageMaskRGB)ma;
						int[] masks = new int[6];


						if (bma.redMax < bma.redMin) {
								bma.redMax = bma.redMin;
							}

						masks[RED_MIN] = bma.redMin;
						masks[RED_MAX] = bma.redMax;

						if (bma.greenMax < bma.greenMin) {
								bma.greenMax = bma.greenMin;
							}

						masks[GREEN_MIN] = bma.greenMin;
						masks[GREEN_MAX] = bma.greenMax;

						if (bma.blueMax < bma.blueMin) {
								bma.blueMax = bma.blueMin;
							}

						masks[BLUE_MIN] = bma.blueMin;
						masks[BLUE_MAX] = bma.blueMax;


						PrimitiveArrayOfInts masks_as_primitive = new PrimitiveArrayOfInts(masks);

						xo.addEntry(Names.MASK, masks_as_primitive);

					} else if (ma is ImageMaskCMYK) {
						ImageMaskCMYK bma = (ImageMaskCMYK)ma;
						int[] masks = new int[8];


						// Math.Max does the same raising of max to min that the RGB branch does
						// with if statements.
						bma.c_max = Math.Max(bma.c_max, bma.c_min);
						bma.m_max = Math.Max(bma.m_max, bma.m_min);
						bma.y_max = Math.Max(bma.y_max, bma.y_min);
						bma.k_max = Math.Max(bma.k_max, bma.k_min);

						masks[C_MIN] = bma.c_min;
						masks[C_MAX] = bma.c_max;
						masks[M_MIN] = bma.m_min;
						masks[M_MAX] = bma.m_max;
						masks[Y_MIN] = bma.y_min;
						masks[Y_MAX] = bma.y_max;
						masks[K_MIN] = bma.k_min;
						masks[K_MAX] = bma.k_max;




						PrimitiveArrayOfInts masks_as_primitive = new PrimitiveArrayOfInts(masks);

						xo.addEntry(Names.MASK, masks_as_primitive);
					}

				}
			}

		}




		/// <summary>
		/// Writes a two-value Mask from the alpha mask's min and max. It runs after addColorMask
		/// and writes the same Mask key.
		/// </summary>
		private void addAlphaMask(BitmapImageXObject xo, LogicalImage image, int bitsPer) {

			if (image.getHasAlphaMask()) {
				AlphaMask ma = image.getAlphaMask();
				if (bitsPer != 8) {
					Logger.getLogger().warning("image does not have 8 bits per pixel, cannot use mask");
				} else {
					int[] masks = new int[2];

					masks[0] = ma.min;
					masks[1] = ma.max;

					PrimitiveArrayOfInts masks_as_primitive = new PrimitiveArrayOfInts(masks);

					xo.addEntry(Names.MASK, masks_as_primitive);
				}
			}

		}








		protected void addBasicElements(RenderingContext rc, BitmapImageXObject xo, LogicalImage image) {
			xo.addEntry(Names.TYPE, Names.NAME_XOBJECT);
			xo.addEntry(Names.SUBTYPE, Names.NAME_IMAGE);

			// Interpolate is left out for PDF/A and PDF/X output, even when the image asks for it.
			if (image.getInterpolate()) {
					if (rc.getCreatingPDFAFile() == false) {
						if (rc.getCreatingPDFXFile() == false) {
							xo.addEntry(Names.INTERPOLATE, PrimitiveBoolean.True);
						}
					}
				}

			int bitsPer = image.getBitsPerComponent();

			addColorMask(xo, image, bitsPer);
			addAlphaMask(xo, image, bitsPer);



			xo.addEntry(Names.NAME_WIDTH, new PrimitiveInteger(image.getWidthPixels()));
			xo.addEntry(Names.NAME_HEIGHT, new PrimitiveInteger(image.getHeightPixels()));
			xo.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(bitsPer));


			// Only NONE, DCT and Flate are matched. Any other filter value writes no Filter entry.
			constants.eImageFilter filter = image.getFilter();
			switch (filter) {
				case constants.eImageFilter.NONE:
					// nothing to do
					break;
                case constants.eImageFilter.DCTDECODE:
                    xo.addEntry(Names.FILTER, Names.DCTDECODE);
					break;
                case constants.eImageFilter.FLATEDECODE:
                    xo.addEntry(Names.FILTER, Names.FLATEDECODE);
					break;
			}

			// The raw bytes and the color, grayscale and indexed flags go to the XObject.
			// Subclasses may override the flags afterwards.
			byte[] data = image.getData();

			xo.setData(data);
			xo.setIsColor(image.getIsColor());
			xo.setIsGrayScale(image.getIsGrayScale());
			xo.setIsIndexed(image.getIsIndexed());

		}














		/// <summary>
		/// Does nothing when the image has no soft mask or when the creator returns null. Otherwise
		/// the mask XObject gets an object number if it has none, which the indirect SMask
		/// reference needs. It is then kept on this XObject as an additional object.
		/// </summary>
		protected void writeSMask(RenderingContext rc, LogicalImage image, BitmapImageXObject xo) {
			LogicalImageSMask smask = image.getSMask();
			if (smask != null) {
				ImageXObjectCreator_SMask smaskCreator = new ImageXObjectCreator_SMask();
				PDFDictionaryWithStream smask_xo = smaskCreator.create(rc, smask);
				if (smask_xo != null) {
					smask_xo.setNumberIfZero(rc.getObjectNumberer());
					xo.addEntry(Names.SMASK, new IndirectReference(smask_xo));
					xo.addAdditionalObject(smask_xo);
				}
			}
		}



	}

}
