/*
 * Serialises a PDFObject into its own byte buffer as soon as it is constructed, and keeps the
 * object number with it. Callers set the offset later and can drop the bytes with free once they
 * are written.
 */
using System.IO;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
	/// <summary>
	/// Turn a PDFObject into a real pdf 'thing'
	/// </summary>
    class RenderedObject {



		/// <summary>
		/// A null pdfObject leaves the number and offset at zero and the content null.
		/// getContentSize then reports 0.
		/// </summary>
		public RenderedObject(RenderingContext mainRC, PDFObject pdfObject ) {
			if (pdfObject != null) {
				pdfObject.setNumberIfZero(mainRC);
				setObjectNumber(pdfObject.getNumber());
				// A fresh MemoryStream is pushed so writeAsPDF writes into this object's buffer
				// rather than the main output. It is popped straight after, so later writes on
				// mainRC go back to the outer stream.
				RenderingContext rc = mainRC.pushStream(new MemoryStream());
				pdfObject.writeAsPDF(rc);
				// Stream dictionaries and named extended graphics states are the only kinds
				// flagged as writable before the end of the job; every other object keeps the flag
				// false.
				if (pdfObject is PDFDictionaryWithStream) {
                    _canBeWrittenToFileBeforeEndOfJob = true;
				}
                if (pdfObject is NamedExtendedGraphicsState) {
                    _canBeWrittenToFileBeforeEndOfJob = true;
                }
				_content = rc.toArray();
				mainRC.popStream();
			}
		}

		void setObjectNumber(int n) {
			_objectNumber = n;
		}

		public void setOffset(long n) {
			this._offset = n;
		}

		public byte[] getContent() {
			return _content;
		}

		public int getContentSize() {
			if (_content == null) {
				return 0;
			}
			return _content.Length;
		}

		public int getObjectNumber() {
			return _objectNumber;
		}

		public long getOffset() {
			return this._offset;
		}

		/// <summary>
		/// After free, getContent returns null and getContentSize returns 0, but the object number
		/// and offset are kept.
		/// </summary>
		public void free() {
			_content = null;
		}

        public bool getCanBeWrittenToFileBeforeEndOfJob () {
            return _canBeWrittenToFileBeforeEndOfJob;
        }

		int _objectNumber;
		byte[] _content;
        bool _canBeWrittenToFileBeforeEndOfJob;
		long _offset;
	}
}
