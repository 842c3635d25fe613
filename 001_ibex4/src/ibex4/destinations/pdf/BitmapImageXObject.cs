/*
 * Holds a bitmap image as a numbered PDF stream object whose raw bytes are written once and then
 * dropped. Pixel size setters also set the size in mps at 1000 per pixel. getRenderedObjects gives
 * this object and any extra PDF objects an object number if they have none, then lists those extra
 * objects first and this one last. writeAsPDF writes the dictionary, including a Length entry
 * taken from the data, followed by the stream. freeSpace releases the data and the extra objects.
 */
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.imageloaders;
using ibex4.interfaces;
using ibex4.utils;
using ibex4.xml;
using ibex4.logging;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Class for storing Images eg JPEG. A new instance of this will
    /// be created each time a logical image is used on a page.
    /// Therefore the data needs to be as small as possible.
    /// </summary>
    class BitmapImageXObject :
        XObject,
        ibex4.interfaces.IWriteOnce
    {
        /// <summary>
        /// Shared by every instance and read with a postfix increment, so the first image gets
        /// uniqueNumber 0 and the next gets 1.
        /// </summary>
        static long _imageCounter;

        #region Fields
       
        private long uniqueNumber;

        int _widthMps;
        int _heightMps;

        int _widthPixels;
        int _heightPixels;

        string _fileName;

        bool _isColor;
        bool _isGrayScale;
        bool _isIndexed;

        byte[] _data;


#endregion

#region Constructor
        public BitmapImageXObject(int objNumber)
            : base(objNumber)
        {
            uniqueNumber =_imageCounter++; 
        }

        
#endregion

#region MethodOverride_XObject
        
    

        #region setData
        public void setData(byte[] d)
        {
            _data = d;
        }
        #endregion

        #region setFileName
        public void setFileName(string s)
        {
            _fileName = s;
        }
        #endregion

        #region getWidthMps
        public int getWidthMps()
        {
            return _widthMps;
        }
        #endregion

        #region getHeightMps
        public int getHeightMps()
        {
            return _heightMps;
        }
        #endregion

        #region setHeightPixels
        public void setHeightPixels(int h)
        {
            _heightPixels = h;
            // Each pixel counts as 1000 mps, so 640 pixels gives a height of 640000.
            setHeightMps(h * 1000);
        }
        #endregion

        #region setWidthPixels
        public void setWidthPixels(int w)
        {
            _widthPixels = w;
            setWidthMps(w * 1000);
        }
        #endregion

        #region setHeightMps
        public void setHeightMps(int h)
        {
            _heightMps = h;
        }
        #endregion

        #region setWidthMps
        public void setWidthMps(int w)
        {
            _widthMps = w;
        }
        #endregion

        #region getHeightPixels
        public int getHeightPixels()
        {
            return _heightPixels;
        }
        #endregion

        #region getWidthPixels
        public int getWidthPixels()
        {
            return _widthPixels;
        }
     #endregion

        #region getUsesFonts
        protected override bool getUsesFonts()
        {
            return false;
        }
        #endregion
#endregion
    
 #region MethodOverride_PrimitiveObject

        #region writeAsPDF
        /// <summary>
        /// To be used when not writing text stream
        /// </summary>
        /// <param name="rc"></param>
        public override void writeAsPDF(RenderingContext rc)
        {
            // BitmapImage is a sub-class of PDFObject not 
            // Primitive object, because of this it will be written
            // inside a reference
            rc.openObject(getNumber());

            // Length must be set before the map is written because it is one of the map's entries.
            // With no data it is 0 and the stream is left empty.
            if (_data == null)
                addEntry(Names.LENGTH, new PrimitiveInteger(0));
            else
                addEntry(Names.LENGTH, new PrimitiveInteger(_data.Length));


            rc.startMap();
            writeOutTheEntriesInTheMap(rc);
            rc.endMap();


            // The bytes go through writeStreamPotentiallyEncrypted so that the rendering context
            // decides whether to encrypt them.
            rc.startStream();

            if (_data != null)
            {
                rc.writeStreamPotentiallyEncrypted(this, _data);
            }

            rc.endStream();

            rc.closeObject();
            // Once the data is dropped, a second call would write Length 0 and an empty stream, so
            // this object is meant to be written once.
            _data = null; //free the memory

        }
        #endregion
#endregion

#region MethodOverride_PDFObject
         #region getRenderedObjects
        public override ExtendedList<object> getRenderedObjects(RenderingContext rc)
        {
            ExtendedList<object> l = new ExtendedList<object>();

            // Zero means no object number yet. A fresh one is drawn from the context's numberer so
            // that references to this object resolve.
            if (getNumber() == 0)
            {
                //get a new object number
                setNumber(rc.getObjectNumberer().getNext());
            }

            // Extra objects that are not PDFObjects are skipped. Numbered ones keep their number,
            // and their own rendered objects are added ahead of this image.
            if (_additionalObjects != null)
                foreach (object o in _additionalObjects)
                {
                    if (o is PDFObject)
                    {
                        PDFObject pdfo = (PDFObject)o;
                        if (pdfo.getNumber() == 0)
                        {
                            //get a new object number
                            pdfo.setNumber(rc.getObjectNumberer().getNext());
                        }
                        l.add_range(pdfo.getRenderedObjects(rc));
                    }
                }

            // This image goes last in the list, after all of its extra objects.
            l.push_back(new RenderedObject(rc, this));
            return l;
        }
        #endregion
    
#endregion
        public void setIsColor(bool b)
        {
            _isColor = b;
        }

        public void setIsGrayScale(bool b)
        {
            _isGrayScale = b;
        }

        public void setIsIndexed(bool b)
        {
            _isIndexed = b;
        }


        /// <summary>
        /// Drops both the extra objects and the pixel data before the base class frees its own
        /// state. The image cannot be written after this.
        /// </summary>
        public override void freeSpace()
        {
            if (_additionalObjects != null)
            {
                _additionalObjects = null;
            }
            
            _data = null;
            base.freeSpace();
        }

        /// <summary>
        /// Adds a ColorSpace entry that refers to the context's default color stream instead of
        /// naming a color space inline.
        /// </summary>
        public void setColorSpaceToICCDefaultColorSpace(RenderingContext rc)
        {
             addEntry(Names.COLORSPACE, rc.getPrimitiveReferenceToDefaultColorStream());
        }

    }
}
