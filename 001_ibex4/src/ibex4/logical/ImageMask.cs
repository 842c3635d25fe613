/*
 * Describes an image as the renderer sees it: pixel and scaled sizes, colour space, filter, bit
 * depth, raw data, masks, clipping and the PDF XObject made from it. Colour-key masks come in RGB
 * and CMYK forms, holding minimum and maximum values per channel within MIN to MAX (0 to 255). An
 * alpha mask holds a min and a max that both start at 255. LogicalImage is mostly setters and
 * getters filled in by image loaders. A few getters derive their values: interpolation is off
 * whenever a colour mask is set, and a transparency group is needed when a soft mask, an alpha
 * mask or the explicit flag is present.
 */
using System.Drawing.Imaging;

using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.imageloaders;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.logical
{

    /// <summary>
    /// The common base lets LogicalImage hold either an RGB or a CMYK colour mask through a single
    /// field.
    /// </summary>
    abstract class ImageMask
    {
        protected ImageMask()
        {
        }
    }

    class ImageMaskRGB : ImageMask
    {
        /// <summary>
        /// Bounds for the per-channel limits below, which default to 0 until set.
        /// </summary>
        public const int MAX = 255;
        public const int MIN = 0;
        public int redMax;
        public int redMin;
        public int greenMax;
        public int greenMin;
        public int blueMin;
        public int blueMax;
        public ImageMaskRGB()
        {
        }
    }

    class ImageMaskCMYK : ImageMask
    {
        /// <summary>
        /// Same 0 to 255 bounds as the RGB mask, applied to each of the four CMYK channels.
        /// </summary>
        public const int MAX = 255;
        public const int MIN = 0;
        public int c_min;
        public int c_max;
        public int m_min;
        public int m_max;
        public int y_min;
        public int y_max;
        public int k_min;
        public int k_max;
        public ImageMaskCMYK()
        {
        }
    }

    class AlphaMask
    {
        /// <summary>
        /// Both limits start at MAX (255), the value of the RGB mask's upper bound.
        /// </summary>
        public int min = ImageMaskRGB.MAX;
        public int max = ImageMaskRGB.MAX;
    }

    class LogicalImage
    {
        public void setColorUsed(bool b) => _colorUsed = b;

        public bool getColorUsed() => _colorUsed;

        public void setColorMask(ImageMask mask) => _colorMask = mask;

        public void setAlphaMask(AlphaMask mask) => _alphaMask = mask;

        public bool hasColorMask() => _colorMask != null;

        public bool getHasAlphaMask() => _alphaMask != null;

        public ImageMask getColorMask() => _colorMask;

        public AlphaMask getAlphaMask() => _alphaMask;

        /// <summary>
        /// Interpolation defaults to true but is reported false while a colour mask is set,
        /// whatever setInterpolate was given.
        /// </summary>
        public bool getInterpolate() => _interpolate && _colorMask == null;

        public void setInterpolate(bool b) => _interpolate = b;

        public void setLogicalName(string s) => _logicalName = s;

        public string getLogicalName() => _logicalName;

        public void setColorSpace(eColorSpace n) => _colorSpace = n;

        public eColorSpace getColorSpace() => _colorSpace;

        public void setData(byte[] d) => _data = d;

        public void setName(string s) => _name = s;

        public void setFileName(string s) => _fileName = s;

        public string getFileName() => _fileName;

        public string getName() => _name;

        /// <summary>
        /// The base does nothing; subclasses can override it to set sizes from the external
        /// graphic.
        /// </summary>
        public virtual void computeDimensions(RenderingContext rc, FOExternalGraphic word)
        {
        }

        public int getWidthMps() => _width_mps;

        /// <summary>
        /// The same integer value as getWidthMps, returned as a float.
        /// </summary>
        public float getWidthMpsF() => _width_mps;

        public float getHeightMpsF() => _height_mps;

        public virtual int getBitsPerComponent() => _bitsPerComponent;

        /// <summary>
        /// Stores the pixel count and derives the scaled height as 1000 × pixels × 72 / dpi,
        /// truncated to int. For example, 300 px at 150 dpi gives 144000.
        /// </summary>
        public void setHeightPixels(int pixels, float dpi)
        {
            _heightPixels = pixels;
            // A dpi of 0 is treated as 72 dpi, so 300 px gives 300000 and the division by zero is
            // avoided.
            if (dpi == 0)
            {
                // we couldn't determine the number of pixels per metre from the image, so calculate this assuming 72 dots per inch.
                setHeightMps(pixels * 1000);
                return;
            }
            setHeightMps((int)(1000 * pixels * 72.0f / dpi));
        }

        /// <summary>
        /// Same rule as the height: 200 px at 96 dpi gives 1000 × 200 × 72 / 96 = 150000, and a dpi
        /// of 0 gives 200000.
        /// </summary>
        public void setWidthPixels(int pixels, float dpi)
        {
            _widthPixels = pixels;
            if (dpi == 0)
            {
                // we couldn't determine the number of pixels per metre from the image, so calculate this assuming 72 dots per inch.
                setWidthMps(pixels * 1000);
                return;
            }
            setWidthMps((int)(1000 * pixels * 72.0f / dpi));
        }

        /// <summary>
        /// Setting the scaled size directly leaves the pixel count unchanged, so getAspectRatio
        /// still uses the old pixel values.
        /// </summary>
        public void setHeightMps(int h) => _height_mps = h;

        public void setWidthMps(int w) => _width_mps = w;

        public int getHeightPixels() => _heightPixels;

        public int getWidthPixels() => _widthPixels;

        public byte[] getData() => _data;

        public void setFilter(eImageFilter f) => filter = f;

        public eImageFilter getFilter() => filter;

        public void setBitsPerSample(int n) => _bitsPerComponent = n;

        /// <summary>
        /// Returns this so that the flag setters can be chained on one image.
        /// </summary>
        public LogicalImage setIsGrayScale(bool b)
        {
            _is_gray_scale = b;
            return this;
        }

        public LogicalImage setIsColor(bool b)
        {
            _is_color = b;
            return this;
        }

        public bool getIsColor() => _is_color;

        public bool getIsGrayScale() => _is_gray_scale;

        /// <summary>
        /// _width and _height are separate from the pixel and scaled fields and change only through
        /// these setters.
        /// </summary>
        public void setWidth(int a) => _width = a;

        public void setHeight(int a) => _height = a;

        public int getWidth() => _width;

        public int getHeightMps() => _height_mps;

        public int getHeight() => _height;

        public LogicalImage setIsIndexed(bool b)
        {
            _indexed = b;
            return this;
        }

        public virtual bool getIsIndexed() => _indexed;


        public LogicalImage setPixelFormat(PixelFormat p)
        {
            _pixel_format = p;
            return this;
        }

        public PixelFormat getPixelFormat() => _pixel_format;

        /// <summary>
        /// The ratio uses pixel counts: 400 by 200 gives 2.0, and 0 is returned when the height in
        /// pixels is 0, avoiding a division by zero.
        /// </summary>
        public float getAspectRatio()
        {
            float result = 0.0f;
            if (_heightPixels > 0)
            {
                result = (float)_widthPixels / (float)_heightPixels;
            }
            return result;
        }

        public ClipRect getClippingArea() => _clippingArea;

        public void setImageClippingArea(ClipRect prop) => _clippingArea = prop;

        public void setSMask(LogicalImageSMask im) => _smask = im;

        public LogicalImageSMask getSMask() => _smask;

        /// <summary>
        /// Any one of the three conditions is enough; it is virtual so that subclasses can add
        /// cases.
        /// </summary>
        public virtual bool getUseTransparencyGroup()
        {
            if (_smask != null) return true;
            if (getHasAlphaMask()) return true;
            if (_use_transparency_group) return true;
            return false;
        }

        public void setUseTransparencyGroup(bool value) => _use_transparency_group = value;

        public XObject getXObject() => _image_xobject;

        public void setXObject(XObject xo) => _image_xobject = xo;

        /// <summary>
        /// The list is created on the first nested image, so it stays null for images without
        /// nested ones.
        /// </summary>
        public void addNestedLogicalImage(LogicalImage nested)
        {
            if (_nested_logical_images == null)
            {
                _nested_logical_images = new ExtendedList<object>();
            }
            _nested_logical_images.push_back(nested);
        }

        private ExtendedList<object> _nested_logical_images;
        private XObject _image_xobject;
        private LogicalImageSMask _smask;
        private ClipRect _clippingArea;
        /// <summary>
        /// Defaults before a loader sets them: undefined pixel format, no colour space, no filter,
        /// and interpolation on.
        /// </summary>
        private PixelFormat _pixel_format = PixelFormat.Undefined;
        private bool _colorUsed;
        private bool _interpolate = true;
        private string _logicalName;
        private eColorSpace _colorSpace = eColorSpace.NONE;
        private eImageFilter filter = eImageFilter.NONE;
        private int _width;
        private int _height;
        private int _width_mps;
        private int _height_mps;
        private int _widthPixels;
        private int _heightPixels;
        private int _bitsPerComponent;
        private bool _indexed;

        private string _name; // the name property given for the fo:external-graphics
        private string _fileName; // the original filename of the image src URL
        private bool _is_gray_scale;
        private bool _is_color;
        private bool _use_transparency_group;
        private byte[] _data;

        private ImageMask _colorMask;
        private AlphaMask _alphaMask;
    }

}
