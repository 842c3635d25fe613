/*
 * Base class for PDF stream objects that carry an embedded font program. It holds the raw bytes
 * and, once a subclass marks the data as trimmed, a trimmed copy that compress() can
 * Flate-compress. writeAsPDF first asks the subclass to add its length entries so they are in the
 * dictionary when the map is written. It then streams one of three buffers: the raw data when
 * untrimmed, otherwise the compressed bytes or the trimmed bytes. Subclasses must call
 * setTrimmedData and setTrimmed(true) before compress(), which does nothing otherwise.
 */
using System;
using System.IO;


using ibex4.constants;
using ibex4.utils;
using ibex4.fonts;
using ibex4.fonts.truetype.tables;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.fonts;
using ibex4.destinations;
using ibex4.renderer;

using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.fonts
{
    // - - - - - - - - - -

    internal /*private*/ abstract class EmbeddedFontFile
        : PDFDictionary
    {
        /// <summary>
        /// Chooses which buffer writeAsPDF streams and which lengths the subclass reports: _rawData
        /// when false, otherwise _compressedData or _trimmedData.
        /// </summary>
        private Boolean _trimmed = false;
        protected EncryptorRevision2 _encryptor;
        protected byte[] _rawData;

        protected Boolean _compressed = false;
        protected byte[] _trimmedData;
        protected int _uncompressedLength;
        protected byte[] _compressedData;

        // =========================================
        #region public void write(EncryptorRevision2 encryptor)

        /**
 * must override, must add any special entries such as /Length and /LengthX
 */
        protected abstract void addLengthEntries(Boolean trimmed);

        /**
 * must override, selects the entry key for the map: FontFile, FontFile2 or FontFile3
 */
        public abstract Name getPDFNameKey();

        /**
 * sets _trimmed
 * 
 * See notes in inherited class Type0FontFile
 */

        protected void setTrimmed(Boolean value)
        {
            _trimmed = value;
        }

        /**
 * sets _rawData
 */

        public void setData(byte[] rawData)
        {
            _rawData = rawData;
        }

        public void setEncryptor(EncryptorRevision2 e)
        {
            _encryptor = e;
        }

        #endregion
        // =========================================

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openObject(getNumber());

            // Length entries must be added before startMap, because the map writer emits only the
            // entries present at that moment.
            addLengthEntries(_trimmed);

            rc.startMap();
            writeOutTheEntriesInTheMap(rc);
            rc.endMap();

            rc.startStream();
            if (!_trimmed)
            {
                rc.writeStreamPotentiallyEncrypted(this, _rawData);
            }
            else
            {
                // After compress() has run, _trimmedData is null, so the compressed branch must be
                // taken whenever _compressed is set.
                if (_compressed)
                {
                    rc.writeStreamPotentiallyEncrypted(this, _compressedData);
                }
                else
                {
                    rc.writeStreamPotentiallyEncrypted(this, _trimmedData);
                }
            }
            rc.endStream();

            rc.closeObject();
        }


        protected void writeLong(MemoryStream os, long n)
        {
            // Big-endian layout of the low 32 bits: 0x01020304 becomes 01 02 03 04, and any higher
            // bits of n are dropped.
            byte[] bytes = new byte[4];
            bytes[0] = (byte)(n >> 24);
            bytes[1] = (byte)(n >> 16);
            bytes[2] = (byte)(n >> 8);
            bytes[3] = (byte)(n >> 0);
            ByteHelper.write(os, bytes);
        }

        protected void writeShort(MemoryStream os, short n)
        {
            byte[] bytes = new byte[2];
            // Big-endian two-byte layout: 0x0102 becomes 01 02.
            bytes[0] = (byte)(n >> 8);
            bytes[1] = (byte)(n >> 0);
            ByteHelper.write(os, bytes);
        }

        // compress the trimmed data into _compressedData, drop the trimmed copy
        public void compress()
        {
            // Only trimmed data is compressed; a second call returns at the next check because the
            // trimmed copy has already been cleared.
            if (!_trimmed)
            {
                return;
            }
            if (_compressed)
            {
                return;
            }
            // The pre-compression size is recorded before the trimmed buffer is dropped, since it
            // cannot be recovered afterwards.
            _uncompressedLength = _trimmedData.Length;

            _compressedData = Flate.compress(_trimmedData);

            // tossing, in case this guy hangs around, to free memory
            _trimmedData = null;

            _compressed = true;
        }

        protected void setTrimmedData(byte[] bytes, int len)
        {
            // Copies only the first len bytes; Array.Copy throws if len exceeds bytes.Length.
            _trimmedData = new byte[len];
            System.Array.Copy(bytes, 0, _trimmedData, 0, len);
        }
    }

}
