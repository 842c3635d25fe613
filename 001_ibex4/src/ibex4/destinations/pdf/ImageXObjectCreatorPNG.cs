/*
 * Builds an image XObject for a PNG whose data still carries PNG row predictors. DecodeParms tells
 * the reader how to undo those predictors. The color space is an Indexed palette, the ICC default,
 * or DeviceGray, depending on the image's palette and color flags.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.imageloaders;
using ibex4.renderer;


namespace ibex4.destinations.pdf
{
    class ImageXObjectCreatorPNG : ImageXObjectCreator
    {

        public BitmapImageXObject create(RenderingContext rc, LogicalImagePNG image)
        {
            BitmapImageXObject xo = new BitmapImageXObject(0);

            addBasicElements(rc, xo, image);

            PrimitiveDictionary decode_parms = new PrimitiveDictionary();
            // Predictor 15 means PNG prediction where each row names its own filter, which matches
            // how PNG stores rows.
            decode_parms.addEntry(Names.PREDICTOR, new PrimitiveInteger(15));
            decode_parms.addEntry(Names.COLUMNS, new PrimitiveInteger(image.getWidth()));
            decode_parms.addEntry(Names.NAME_BITSPERCOMPONENT, new PrimitiveInteger(image.getBitsPerComponent()));

            // Colors is 3 for true-color images without a palette. It is 1 otherwise, which covers
            // palette and gray images.
            if (image.getColorUsed() && !image.getPaletteUsed())
            {
                decode_parms.addEntry(Names.COLORS, new PrimitiveInteger(3));
            }
            else
            {
                decode_parms.addEntry(Names.COLORS, new PrimitiveInteger(1));
            }

            xo.addEntry(Names.DECODEPARMS, decode_parms);



            // Indexed color space [/Indexed /DeviceRGB hival map]. hival is the palette entry
            // count minus one; for example, a 768-byte PLTE segment gives 256 RGB entries and
            // hival 255.
            PrimitiveArrayExpandable colorspace3elements = new PrimitiveArrayExpandable();
            colorspace3elements.add(Names.INDEXED);
            colorspace3elements.add(Names.DEVICERGB);
            colorspace3elements.add(new PrimitiveInteger(image.getPLTESegmentLength() / 3 - 1));
            ImageColorSpace map_stream = new ImageColorSpace();
            colorspace3elements.add(new IndirectReference(map_stream));

            byte[] color_data = image.getColorData();
            if (color_data != null)
            {
                map_stream.append(image.getColorData());
            }


            if (image.getPaletteUsed())
            {

                xo.addEntry(Names.COLORSPACE, colorspace3elements);
                // The map stream is referenced only indirectly from the array, so it is kept on
                // the XObject as an additional object.
                xo.addAdditionalObject(map_stream);

            }
            else if (image.getColorUsed())
            {

                xo.setColorSpaceToICCDefaultColorSpace(rc);


            }
            else if ((image.getPaletteUsed() == false) && (image.getColorUsed() == false))
            {


                xo.addEntry(Names.COLORSPACE, Names.DEVICEGRAY);


            }


            return xo;
        }


    }

}
