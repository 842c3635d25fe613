/*
 * Holds what one placement of a logical image on a page needs before it is drawn: the image, its
 * resource name, an optional transparency group, a z-index, a background flag, scaled size,
 * transform and clip area. Subclasses supply writeAsPDF, which receives the page's text state and
 * can read these fields. The z-index and background flag are fixed by the constructor. Size,
 * transform and clip area are set afterwards through setters.
 */
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.utils;
using ibex4.destinations.pdf;
using ibex4.interfaces;


namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Base class for ImageInvocationObjects
    /// </summary>
    abstract class AbstractImageInvocation :
        IWriteable_NeedsPageState
    {
        protected PDFTransparencyGroupXObject m_pdfTransparencyGroup;
        protected Name _image_name_pointer;

        protected LogicalImage _logical_image;

        protected ClipRect _clippingArea;

        protected int _scaled_width;
        protected int _scaled_height;
        bool _is_background_image;
        int _z_index;

        Transform _transform;

        abstract public void writeAsPDF(RenderingContext rc, TextState pts);
        

        public AbstractImageInvocation(LogicalImage image,
            Name image_name_pointer,
            PDFTransparencyGroupXObject group,
            int z_index,
			bool is_background_image)
        {
            _logical_image = image;
            _image_name_pointer = image_name_pointer;
            m_pdfTransparencyGroup = group;
            _z_index = z_index;
			_is_background_image = is_background_image;

        }

		public bool getIsBackgroundImage()
		{
			return _is_background_image;
		}
        public int getZIndex()
        {
            return _z_index;
        }

        public void setScaledWidthAndHeight(int w, int h)
        {
            _scaled_width = w;
            _scaled_height = h;
        }

        /// <summary>
        /// Returns this so that calls can be chained, as in setScaledWidth(w).setScaledHeight(h).
        /// </summary>
        public AbstractImageInvocation setScaledWidth(int width)
        {
            _scaled_width = width;
            return this;
        }

        public AbstractImageInvocation setScaledHeight(int height)
        {
            _scaled_height = height;
            return this;
        }

        public int getScaledHeight()
        {
            return _scaled_height;
        }

        public void setTransform(Transform transform)
        {
            _transform = transform;
        }

        public Transform getTransform()
        {
            return _transform;
        }

        public void setClippingArea(ClipRect p)
        {
            _clippingArea = p;
        }

        public PDFTransparencyGroupXObject getTransparencyGroupWrapper()
        {
            return m_pdfTransparencyGroup;
        }

        /// <summary>
        /// Takes the name from the transparency group, not from _image_name_pointer, and returns
        /// null when there is no group.
        /// </summary>
        public Name getUniqueName()
        {
            if (m_pdfTransparencyGroup != null)
            {
                return m_pdfTransparencyGroup.getName();
            }
            else return null;
        }

        /// <summary>
        /// Delegates to the logical image and returns null when there is no logical image.
        /// </summary>
        public XObject getImageXObject()
        {
            if (_logical_image != null)
            {
                return _logical_image.getXObject();
            }
            else return null;
        }


        public LogicalImage getLogicalImage()
        {
            return _logical_image;
        }
    }
}
