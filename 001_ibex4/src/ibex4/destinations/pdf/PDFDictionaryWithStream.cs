using System.IO;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
	// content streams with the associated dictionaries
	class PDFDictionaryWithStream : PDFDictionary {
		protected MemoryStream _content = null;

		// should never be compressed (even if the setting elsewhere is 'on'). Usefull for generating Xref's, block-range's, and 
		//  Object streams.
		private bool _never_compress = false;

		public PDFDictionaryWithStream(int number) : base(number) { }

		public PDFDictionaryWithStream(int number, bool never_compress) : base(number) {
			_never_compress = never_compress;
		}

		public MemoryStream getContent() {
			if (_content == null) {
				initContent();
			}
			return _content;
		}

		public override void writeAsPDF(RenderingContext rc) {
			rc.openObject(getNumber());

			byte[] bytes = null;
			if (!contentIsNull()) {
				// Compression has to run before the map is written, because it adds the Length
				// entry and possibly the Filter entry to this dictionary.
				bytes = compressIfNeeded(rc, this, _content);
			}
			rc.startMap();
			writeOutTheEntriesInTheMap(rc);
			rc.endMap();

			if (!contentIsNull()) {
				rc.startStream();
				// These are the same bytes whose length went into Length, so the stream and its
				// dictionary agree.
				rc.writeStreamPotentiallyEncrypted(this, bytes);
				rc.endStream();
			}

			// write out the end tags for this object
			rc.closeObject();
		}

		protected virtual bool contentIsNull() {
			return _content == null;
		}

		/// <summary>
		/// This only creates the stream once. Existing content is never replaced.
		/// </summary>
		public void initContent() {
			if (_content == null) {
				_content = new MemoryStream();
			}
		}

		public void append(byte[] bytes) {
			if (_content == null) {
				initContent();
			}
			ByteHelper.write(_content, bytes);
		}

		public PDFDictionaryWithStream append(string s) {
			if (_content == null) {
				initContent();
			}
			ByteHelper.write(_content, s);
			return this;
		}

		/// <summary>
		/// return an array of byte's which are the the input after compressing if appropriate.  Also add entries to the PDF dictionary map so that the PDF Reader's can uncompress
		/// </summary>
		protected byte[] compressIfNeeded(RenderingContext rc, PDFDictionary map, MemoryStream stream) {
			// Use the never_compress flag to ensure that if Xref table (type 3 objects) or object streams (type 1) are being written
			//  then they won't be compressed NOT SURE WHY BROKEN ACROBAT READERS GIVE 'MIssingXREFServerError'
			if (_never_compress || !LogicalPage.getCompressed()) {
				long l = 0L;
				if (stream != null) {
					l = stream.Length;
				}
				// Length is written even without content, as 0.
				addEntry(Names.LENGTH, new PrimitiveInteger(l));
				if (stream == null) {
					return null;
				}
				// ToArray copies the whole buffer whatever the current position is.
				return stream.ToArray();
			}

			/** true , then do efficient ZIP lossless compression on the contents */

			byte[] unCompressedBytes = stream.ToArray();
			byte[] compressedBytes = Flate.compress(unCompressedBytes);
			// Length must be the compressed size, because the compressed bytes are what gets
			// written.
			addEntry(Names.LENGTH, new PrimitiveInteger(compressedBytes.Length));
			addEntry(Names.FILTER, Names.FLATEDECODE);
			return compressedBytes;
		}
	}
}
