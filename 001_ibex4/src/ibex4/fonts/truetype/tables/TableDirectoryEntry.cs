/*
 * Holds one TrueType table directory record: tag, checksum, offset and length. The subsetter fills
 * it in while appending tables and later writes it into the destination's directory. Offset,
 * length and checksum are stored as int, so the setters that take long keep only the low 32 bits.
 */
using System;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.fonts.truetype.tables
{
    // for subsetting: represents an existing entry in order to read from it
    // Directory Tables (7.3 p 302)
    internal /*private*/ class TableDirectoryEntry
    {
        private string tag_;
        private int checksum_;
        private int offsetOfTable_;
        private int lengthOfTable_;

        // Constructor for TrueType subsetting tests
        public TableDirectoryEntry(string name)
        {
            tag_ = name;
        }

        public TableDirectoryEntry()
        {

        }

        public void setTag(String name)
        {
            tag_ = name;
        }

        public int getChecksum()
        {
            return checksum_;
        }

        public String getTag()
        {
            return tag_;
        }

        public int getLength()
        {
            return lengthOfTable_;
        }

        public int getOffsetOfTable()
        {
            return offsetOfTable_;
        }

        public void setOffsetOfTable(long off)
        {
            offsetOfTable_ = (int)off;
        }

        public void setLength(long len)
        {
            lengthOfTable_ = (int)len;
        }

        public void setChecksum(long value)
        {
            checksum_ = (int)value;
        }

        // target the ttfFile not this
        public void calculateChecksum(TTFileInMemory file)
        {
            int updatedLength = lengthOfTable_;

            // Checksums are summed in 32-bit words over a length rounded up to a multiple of 4;
            // for example, a 54-byte table is summed over 56 bytes.
            int extra = lengthOfTable_ % 4;
            if (extra != 0)
            {
                updatedLength += 4 - extra;//pad to BYTE4
            }
            checksum_ = (int)file.calculateChecksum(offsetOfTable_, updatedLength);
        }

        public void write(TTFileInMemory file)
        {
            // Writes the record in directory order: tag, checksum, offset, length. The tag must be
            // four characters, which is why cvt is registered with a trailing space.
            file.putString(tag_);
            file.putULong(checksum_);
            file.putULong(offsetOfTable_);
            file.putULong(lengthOfTable_);
        }
    }
}
