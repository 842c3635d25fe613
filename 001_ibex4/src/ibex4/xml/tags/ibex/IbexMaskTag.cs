/*
 * Reads an ibex:mask element inside an fo:external-graphic and sets a color-range mask on that
 * graphic. start checks the top of the context stack, then picks the CMYK mask when the document
 * color space is CMYK and the RGB mask otherwise. Each mask starts with every channel at min 0 and
 * max 255. Each channel limit named in the attributes overrides its default. start pushes nothing,
 * so end has nothing to undo.
 */
using System;
using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;
using ibex4.utils.helpers;
using ibex4.logging;
using ibex4.formattingobjects.inline;

namespace ibex4.xml.tags.ibex
{
    class IbexMaskTag : Tag
    {
        /**
         Used for creating a mask for bit mapped images (i.e., jpegs not svg files).
            @param ext_graphic
            @param attrs
            */

        private void addRGBMask(FOExternalGraphic ext_graphic, ExtendedMap<string,string> attrs)
        {
            //RGB image

            ImageMaskRGB m = new ImageMaskRGB();       
            m.redMin = m.greenMin = m.blueMin = 0;
            m.redMax = m.greenMax = m.blueMax = 255;

            // A null or empty attribute map skips parsing, but the all-default mask is still set
            // on the graphic.
            if ((attrs != null) && (!attrs.empty()))
            {

                // Parsing runs in the order red-min, red-max, green-min, green-max, blue-min,
                // blue-max inside one try, and the first bad value ends it. Example: red-min='10'
                // with red-max='abc' leaves redMin at 10 and every other limit at its default. A
                // warning is logged and the mask is still applied.
                try
                {
                    string val = attrs.get("red-min");
                    // Empty values are skipped just like absent ones, so the default stays.
                    if ((val != null) && (val.Length > 0))
                    {
                        // Convert.ToInt32 throws FormatException for non-numeric text and
                        // OverflowException for values outside the int range; both land in the
                        // catch below.
                        m.redMin = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("red-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.redMax = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("green-min");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.greenMin = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("green-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.greenMax = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("blue-min");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.blueMin = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("blue-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.blueMax = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    //done parse params

                }
                catch (Exception e)
                {
                    Logger.getLogger().warning("exception setting attribute of mask from ibex:mask element", e);
                }

            }

            // This is reached after success or a caught failure, so the graphic always receives a
            // mask once start has chosen this method.
            ext_graphic.setColorMask( m );

        }


        private void addCMYKColorMask(FOExternalGraphic ext_graphic, ExtendedMap<string,string> attrs)
        {
                //CMYK image

            ImageMaskCMYK m = new ImageMaskCMYK();
        
            // Same defaults as the RGB mask, for all four channels.
            m.c_min = m.m_min = m.y_min = m.k_min = 0;  //no mask
            m.c_max = m.m_max = m.y_max = m.k_max = 255;

            if ((attrs != null) && (!attrs.empty()))
            {

                // The order is c, m, y, then k, each min before max. As in the RGB case, a bad
                // value stops the remaining limits from being read, but the mask is still set.
                try
                {
                    string val = attrs.get("c-min");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.c_min = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("c-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.c_max = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("m-min");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.m_min = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("m-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.m_max = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("y-min");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.y_min = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("y-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.y_max = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("k-min");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.k_min = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    val = attrs.get("k-max");
                    if ((val != null) && (val.Length > 0))
                    {
                        m.k_max = Convert.ToInt32(val, ByteHelper.NZFormat);
                    }

                    //done parse params

                }
                catch (Exception e)
                {
                    Logger.getLogger().warning("exception setting attribute of mask from ibex:mask element", e);
                }

            }

            ext_graphic.setColorMask( m );
        }
        
        public override void start(RenderingContext rc, XMLContext context,
                ExtendedMap<string,string> attrs)
        {

            ObjectWithAttributes parent = context.peek();
            // The mask only applies to an fo:external-graphic at the top of the stack; anywhere
            // else the element is skipped after a warning.
            if (!(parent is FOExternalGraphic))
            {
                Logger.getLogger().warning("found an ibex:mask element not inside an fo:external-graphic element");
                return;
            }
            FOExternalGraphic ext_graphic = (FOExternalGraphic) parent;
            // Any color space other than CMYK gets the RGB mask.
            if (rc.getDocumentColorSpace() == ibex4.constants.eDocumentColorSpace.CMYK)
            {
                addCMYKColorMask(ext_graphic, attrs);
            }
            else
            {
                addRGBMask(ext_graphic, attrs);
            }


            if (context.document != null)
            {
                context.document.createProperties(context , attrs);
                context.document.setPageMode(attrs);

            }
        }

        public override void end(RenderingContext rc, XMLContext context)
        {
        }
    }
}
