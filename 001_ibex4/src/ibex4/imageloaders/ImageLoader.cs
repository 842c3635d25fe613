/*
 * Turns an image source into LogicalImage objects by fetching its bytes, choosing a
 * format-specific loader and delegating to it. load tests the bytes against each loader's supports
 * check in a fixed order: JPEG, 32bpp ARGB PNG, PNG, 8bpp indexed GIF, GIF, BMP, TIF and finally
 * SVG. The first match wins, so the more specific PNG and GIF loaders must stay ahead of the
 * general ones. Before loading, the chosen loader gets the DPI given to the constructor and
 * subsampling settings read from the raw XML attributes. loadSVGFromString takes the same route
 * for an SVG string, trying only the SVG loader.
 */
using System;
using System.Linq;
using ibex4.exceptions;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.svg.nodes;

namespace ibex4.imageloaders
{
    class ImageLoader : DataLoader
    {
        /// <summary>
        /// Raw attributes of the referencing element; may be null, and every read below checks for
        /// that first.
        /// </summary>
        ExtendedMap<string, string> _raw_attributes_from_XML = null;
        const int BUFFER_SIZE = 10*1024; // 10kb
        public const float DEFLT_QUALITY = 100;
        float _userSpecifiedQuality = DEFLT_QUALITY;
        /// <summary>
        /// DPI from the constructor, handed to loaders that are VariableQualityImageLoader
        /// instances.
        /// </summary>
        int _userSpecifiedDPI = 0;

        public ImageLoader(float quality, int dpi, ExtendedMap<string,string> rawAttributes)
        {
            _userSpecifiedQuality = quality;
            _userSpecifiedDPI = dpi;
            _raw_attributes_from_XML = rawAttributes;
        }

        private BaseImageLoader getPossibleJpegLoaderForPNGImage(RenderingContext rc)
        {
            BaseImageLoader loader = null;
            if (_raw_attributes_from_XML != null)
            {
                if (_raw_attributes_from_XML.ContainsKey("ibex:transparency"))
                {
                    string ibexTransparency = _raw_attributes_from_XML.getString("ibex:transparency");
                    if ("false".Equals(ibexTransparency))
                    {
                        if (rc.Settings.ConvertPNGToJPEG)
                        {
                        }
                    }
                }
            }
            return loader;
        }

        public ExtendedList<LogicalImage> load(RenderingContext rc, ObjectWithAttributes containing_fo, string fileName, int selectedPage)
        {
            // A null or empty name logs a warning and yields null instead of throwing.
            if (StringHelper.empty(fileName))
            {
                Logger.getLogger().warning("external-graphic element has empty or missing src attribute");
                return null;
            }

            // Paths already recorded as bad return null without fetching again.
            if (rc!=null && rc.getIsKnownBadImagePath(fileName))
                return null; // do not bother

            try
            {
                byte[] data = getImageDataFromURL(rc, fileName);
                // Null or zero-length data marks the path as bad, so the check above skips it on
                // later calls.
                if (data == null || data.Length == 0)
                {
                    rc.addBadImagePath(fileName);
                    return null;
                }

                BaseImageLoader loader = null;
                if (JPEGImageLoader.supports(data))
                {
                    loader = new JPEGImageLoader(data,fileName);
                }
                else if (PNGImageLoader_Format32bppArgbLoader.supports(data))
                {
                    // A non-null loader from getPossibleJpegLoaderForPNGImage takes the place of
                    // the PNG loader; otherwise the 32bpp ARGB PNG loader is used.
                    loader = getPossibleJpegLoaderForPNGImage(rc);

                    if (loader == null)
                        loader = new PNGImageLoader_Format32bppArgbLoader(data, fileName);
                }
                else if (PNGImageLoader.supports(data))
                {
                    loader = getPossibleJpegLoaderForPNGImage(rc);
                    if (loader == null)
                        loader = new PNGImageLoader(data, fileName);
                }
                else if (GIFImageLoader_8Bpp_Indexed.supports(data))
                {
                    loader = new GIFImageLoader_8Bpp_Indexed(data, fileName);
                }
                else if (GIFImageLoader.supports(data))
                {
                    loader = new GIFImageLoader(data, fileName);
                }
                else if (BMPImageLoader.supports(data))
                {
                    loader = new BMPImageLoader(data,fileName);
                }
                else if (TIFImageLoader.supports(data))
                {
                    loader = new TIFImageLoader(data,fileName);
                }
                else if(SVGImageLoader50.supports(rc,fileName,data,_lastMimeType))
                {
                    // SVG is tested last and, unlike the byte-signature checks, also receives the
                    // file name and the last MIME type.
                    loader = new SVGImageLoader50(data,fileName);
                }
                
                if (loader != null)
                {
                    if (loader is VariableQualityImageLoader)
                    {
                        VariableQualityImageLoader vql = loader as VariableQualityImageLoader;
                        vql.setDPI(_userSpecifiedDPI);
                    }

                    if (loader is SubsamplingImageLoader)
                    {
                        SubsamplingImageLoader sil = (SubsamplingImageLoader)loader;
                        // Defaults are a threshold of 0 and a sample size of 1, and each is
                        // replaced only when its ibex attribute is present. For example,
                        // ibex:subsample-size="4" gives setSampleSize(4) while the threshold stays
                        // 0.
                        int threshold = 0;
                        int sampleSize = 1;

                        if(_raw_attributes_from_XML != null && _raw_attributes_from_XML.ContainsKey("ibex:subsample-threshold"))
                        {
                            string ss = _raw_attributes_from_XML.getString("ibex:subsample-threshold");
                            threshold = IntHelper.intFromString(ss);
                        }

                        if(_raw_attributes_from_XML != null && _raw_attributes_from_XML.ContainsKey("ibex:subsample-size"))
                        {
                            string ss = _raw_attributes_from_XML.getString("ibex:subsample-size");
                            sampleSize = IntHelper.intFromString(ss);
                        }

                        sil.setSampleSize(sampleSize);
                        sil.setThreshold(threshold);
                    }

                    // The loader's result is returned directly, with the ConvertPNGToJPEG setting
                    // and the requested page passed through.
                    return loader.Load(rc,containing_fo, rc.Settings.ConvertPNGToJPEG, selectedPage);
                }

                // When no loader matches, a severe message is logged and the method falls through
                // to return null.
                Logger.getLogger().severe("No loader can be found for image file "+fileName);
            }
            catch (Exception e)
            {
                // Any failure is logged and rethrown wrapped in IbexException, so callers get an
                // exception rather than null.
                Logger.getLogger().severe("Exception loading image [" + fileName + "] "+e.Message, e);
                throw new IbexException(e);  
            }

            return null;
        }
        
        public LogicalImage loadSVGFromString(RenderingContext rc, ObjectWithAttributes containing_fo, string fileName, string svg)
        {
            try
            {
                // The string is written as UTF-8 into memory, and the resulting bytes are checked
                // by the SVG loader alone, with no MIME type.
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                ByteHelper.writeUTF8(ms, svg);


                BaseImageLoader loader = null;
                ms.Position = 0;
                byte[] data = ms.ToArray();
                if (SVGImageLoader50.supports(rc, fileName, data, null))
                {
                    loader = new SVGImageLoader50(data, fileName);
                }
               
                if (loader != null)
                {
                    ms.Position = 0;

                    // Page 0 is loaded and only the first image is returned; a null or empty list
                    // falls through to the severe log and a null result.
                    ExtendedList<LogicalImage> list = loader.Load(rc, containing_fo, rc.Settings.ConvertPNGToJPEG, 0);
                    if(list != null && list.Count > 0)
                    {
                        return list.getAt(0);
                    }
                }

                Logger.getLogger().severe("No loader can be found for image file " + fileName);
            }
            catch (Exception e)
            {
                Logger.getLogger().severe("Exception " + e.Message, e);
                throw new IbexException(e);
            }

            return null;
        }


        /// <summary>
        /// Returns the MIME type field that load also passes to the SVG support check.
        /// </summary>
        public string getLastMimeType()
        {
            return _lastMimeType;
        }
    }
}
