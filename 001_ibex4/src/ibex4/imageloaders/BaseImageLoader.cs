/*
 * Loads images through System.Drawing and describes them as LogicalImage objects for rendering. A
 * caller tests the leading bytes with supports() to choose a loader, then calls Load. Load decodes
 * the bytes held by BinaryFile, records size, resolution, palette and pixel format, and expands
 * the pixels to flate-compressed RGB. DotNetImage turns that recorded palette and pixel format
 * into a colour map and a bit depth. LogicalImageGIF adds GIF-specific answers about palette,
 * alpha and indexing.
 */
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.exceptions;
using ibex4.io;
using ibex4.constants;

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace ibex4.imageloaders
{
    abstract internal class BaseImageLoader : BinaryFile
    {
        protected byte[] _raw_alpha_bytes;
        public abstract ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage);

        public BaseImageLoader(byte[] data, String fileName) : base(data, fileName)
        {
        }

        /// <summary>
        /// Compares only the common prefix of the two arrays. A shorter or empty input therefore
        /// counts as a match: for example, a 3-byte start that agrees with the signature returns
        /// true.
        /// </summary>
        protected static bool partialMatch(byte[] a, byte[] b)
        {
            int l = System.Math.Min(a.Length, b.Length);
            for (int i = 0; i < l; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Searches the installed GDI+ encoders for an exact MIME type match. It returns null when
        /// no encoder matches, and logs an error only when no encoders exist at all.
        /// </summary>
        protected System.Drawing.Imaging.ImageCodecInfo getEncoderInfo(String type)
        {
            ImageCodecInfo[] a = ImageCodecInfo.GetImageEncoders();
            int n = a.GetLength(0);

            if (n == 0)
            {
                ibex4.logging.Logger.getLogger().severe("No image codecs found");
                return null;
            }

            foreach (ImageCodecInfo j in a)
            {
                if (j.MimeType == type)
                {
                    return j;
                }
            }
            return null;
        }
    }

    internal class DotNetImage : LogicalImage
    {
        private System.Drawing.Imaging.ColorPalette _colorPalette;

        public void setColorPalette(ColorPalette p)
        {
            _colorPalette = p;
        }

        /// <summary>
        /// Flattens the palette into R,G,B byte triples in entry order. A 16-entry palette gives 48
        /// bytes, and a missing palette gives an empty array.
        /// </summary>
        public byte[] getColorData()
        {
            int ml = 0;
            if ((_colorPalette != null) && (_colorPalette.Entries != null))
            {
                ml = _colorPalette.Entries.Length;
            }
            byte[] ar = new byte[ml * 3];
            int ix = 0;
            for (int i = 0; i < ml; i++)
            {
                Color p = _colorPalette.Entries[i];
                ar[ix++] = p.R;
                ar[ix++] = p.G;
                ar[ix++] = p.B;
            }
            return ar;
        }

        public int getMapSize()
        {
            if (_colorPalette == null)
            {
                return 0;
            }
            return _colorPalette.Entries.Length;
        }

        /// <summary>
        /// Maps the recorded pixel format to bits per colour component. Packed 16, 24 and 32-bit
        /// formats report 8, and indexed formats report their index width of 8, 4 or 1. Any format
        /// not listed reports 0.
        /// </summary>
        override public int getBitsPerComponent()
        {
            PixelFormat p = getPixelFormat();

            if ((p == PixelFormat.Format16bppGrayScale) || (p == PixelFormat.Format16bppRgb555) || (p == PixelFormat.Format16bppRgb565))
            {
                return 8;
            }
            else if ((p == PixelFormat.Format32bppArgb) || (p == PixelFormat.Format32bppRgb) ||
                (p == PixelFormat.Format32bppPArgb))
            {
                return 8;
            }
            else if ((p == PixelFormat.Format24bppRgb))
            {
                return 8;
            }
            else if ((p == PixelFormat.Format8bppIndexed))
            {
                return 8;
            }
            else if ((p == PixelFormat.Format4bppIndexed))
            {
                return 4;
            }
            else if ((p == PixelFormat.Format1bppIndexed))
            {
                return 1;
            }
            else if ((int)p == PixelFormat32bppCMYK)
            {
                return 8;
            }
            
            return 0;
        }

        public static int PixelFormat32bppCMYK = 8207;
    }

    internal class GIFImageLoader : BaseImageLoader
    {
        static readonly byte[] GIF87 = { 0x47, 0x49, 0x46, 0x38, 0x37 };
        static readonly byte[] GIF89a = { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61 };

        /// <summary>
        /// Accepts the data when its leading bytes agree with either GIF signature, compared over
        /// the shorter length as partialMatch does.
        /// </summary>
        public static bool supports(byte[] start)
        {
            return partialMatch(GIF87, start) || partialMatch(GIF89a, start);
        }

        private LogicalImageGIF _image = new LogicalImageGIF();

        private MemoryStream _idat = new MemoryStream();

        public GIFImageLoader(byte[] stream, String fileName) : base(stream, fileName)
        {
        }

        /// <summary>
        /// Decodes the whole file with Image.FromStream and returns a list that holds the single
        /// image built in _image.
        /// </summary>
        public override ExtendedList<LogicalImage> Load(RenderingContext rc, ObjectWithAttributes containing_fo, bool convertPNGToJPEG, int selectedPage)
        {
            System.Drawing.Bitmap b1 = null;

            System.IO.MemoryStream str = new System.IO.MemoryStream(_data, 0, _data.Length);
            Image img = Image.FromStream(str);

            if (img is Bitmap)
            {
                b1 = ((Bitmap)img);
            }

            _image.setHeightPixels(img.Height, img.VerticalResolution);
            _image.setWidthPixels(img.Width, img.HorizontalResolution);
            _image.setColorPalette(img.Palette);
            PixelFormat pf = img.PixelFormat;
            _image.setPixelFormat(img.PixelFormat);

            int h = _image.getHeightPixels();
            int w = _image.getWidthPixels();

            // Always three bytes per pixel, row by row, whatever the source pixel format. For
            // example, a 10x4 image gives 120 bytes before compression.
            byte[] ar = new byte[h * w * 3];
            int ix = 0;
            for (int r = 0; r < h; r++)
            {
                for (int c = 0; c < w; c++)
                {
                    Color p = b1.GetPixel(c, r);

                    ar[ix++] = p.R;
                    ar[ix++] = p.G;
                    ar[ix++] = p.B;
                }
            }

            // If compression throws IndexOutOfRangeException, the raw RGB bytes are stored and no
            // filter is set.
            bool flate_set = false;
            try
            {
                ar = ibex4.destinations.pdf.Flate.compress(ar);
                flate_set = true;
            }
            catch (IndexOutOfRangeException) { }

            _image.setData(ar);
            if (flate_set)
            {
                _image.setFilter(eImageFilter.FLATEDECODE);
            }

            // When the alpha flag is set, no image is returned and the caller receives null.
            if (_image.getAlphaChannelUsed())
            {
                ibex4.logging.Logger.getLogger().severe("PNG files which have the Alpha channel used not display properly");
                return null;
            }

            // For LogicalImageGIF, getPaletteUsed always returns true, so this first branch is the
            // one taken.
            if (_image.getPaletteUsed())
            {
                _image.setIsColor(true);
                _image.setIsIndexed(true);
            }
            else if (_image.getColorUsed())
            {
                _image.setIsColor(true);
            }
            else if ((!_image.getPaletteUsed()) && (!_image.getColorUsed()))
            {
                _image.setIsGrayScale(true);
            }

            ExtendedList<LogicalImage> result = new ExtendedList<LogicalImage>();

            result.Add(_image);
            return result;
        }
    }

    internal class LogicalImageGIF : DotNetImage
    {
        private bool alphaChannelUsed_;

        public void setAlphaChannelUsed(bool b)
        {
            alphaChannelUsed_ = b;
        }

        public bool getPaletteUsed()
        {
            return true;
        }

        public bool getAlphaChannelUsed()
        {
            return alphaChannelUsed_;
        }

        /// <summary>
        /// The answer depends only on the recorded pixel format: the 1, 4 and 8-bit indexed formats
        /// return true, and every other format returns false.
        /// </summary>
        public override bool getIsIndexed()
        {
            PixelFormat pixel_format = getPixelFormat();
            switch (pixel_format)
            {
                case PixelFormat.Format1bppIndexed:
                case PixelFormat.Format4bppIndexed:
                case PixelFormat.Format8bppIndexed: return true;
                default: return false;
            }
        }
    }
}
