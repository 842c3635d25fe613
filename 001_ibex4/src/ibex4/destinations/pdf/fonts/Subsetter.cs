/*
 * Builds a subset TrueType font in a destination buffer from a source font and a glyph mapping.
 * subset() stores its arguments in fields, registers directory entries, pulls the components of
 * composite glyphs into the mapping, sizes the buffer from a forecast, and writes the offset table
 * header. It then appends each table and finally fills in the directory and the whole-file
 * checksum adjustment. Glyph counts in hhea, maxp, hmtx and loca all come from mappings_.size(),
 * so the mapping must be complete before any table is written. putGlyfTable fills locations_,
 * which putLocaTable then writes, so glyf must come before loca.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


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
    // https://grepcode.com/file/repo1.maven.org/maven2/com.itextpdf/itextpdf/5.4.1/com/itextpdf/text/pdf/TrueTypeFontSubSet.java?av=h

    internal class Subsetter
    {
        // Contains the location of the tables we need to process

        protected TTFileInMemory source_;
        /// <summary>
        /// Each put method appends at dest_'s current offset, so the tables land in the file in
        /// exactly the order subset() calls them.
        /// </summary>
        protected TTFileInMemory dest_;
        /// <summary>
        /// findCompositeGlyphs can add component glyphs here, which changes size() for every later
        /// table.
        /// </summary>
        protected Mappings mappings_; // map from original glyph to destination glyph

        // table offsets/sizes
        TableDirectoryEntry head = null;
        /// <summary>
        /// These are destination directory entries created by subset(). cvt, prep and fpgm stay
        /// null when the source lacks those tables, and each put method fills in the offset and
        /// length.
        /// </summary>
        TableDirectoryEntry hhea = null;
        TableDirectoryEntry loca = null;
        TableDirectoryEntry maxp = null;
        TableDirectoryEntry cvt = null;
        TableDirectoryEntry prep = null;
        TableDirectoryEntry glyf = null;
        TableDirectoryEntry hmtx = null;
        TableDirectoryEntry fpgm = null;

        /// <summary>
        /// Holds one start offset per new glyph, relative to the glyf table, plus a closing end
        /// offset; putGlyfTable fills it and putLocaTable writes it.
        /// </summary>
        protected int[] locations_; // destination value for glyph

        /// <summary>
        /// Absolute position of the checkSumAdjustment field, set by putHeadTable and patched by
        /// writeOverallChecksum.
        /// </summary>
        protected int offsetOfChecksumAdjustment_;
        /// <summary>
        /// Total bytes written, including the directory; it is both the checksum range and the
        /// return value of subset().
        /// </summary>
        protected int contentLength_;


        protected void putHeadTable(TableDirectoryEntry entry)
        {
            //
            // head table
            //
            entry.setOffsetOfTable(dest_.getOffset());
            // checkSumAdjustment sits 8 bytes into head, so its position is recorded before the
            // copy moves the offset.
            offsetOfChecksumAdjustment_ = dest_.getOffset() + 8;
            TableDirectoryEntry head = source_.getTable("head");
            if (head != null)
            {
                entry.setLength(head.getLength());
                dest_.appendFrom(source_, head.getOffsetOfTable(), entry.getLength());
                // indexToLocFormat is the 16-bit field at offset 50; writing 0 then 1 stores the
                // value 1, so readers expect the 32-bit loca entries that putLocaTable writes.
                dest_.putByte(entry.getOffsetOfTable() + 50, (byte)0);
                dest_.putByte(entry.getOffsetOfTable() + 51, (byte)1); // indexToLocFormat = unsigned 2 byte location
            }
            // The length is measured from the bytes actually written, so a table missing from the
            // source ends with length 0.
            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        protected void putHorizontalHeaderTable(TableDirectoryEntry entry)
        {
            // Every table after head starts on a 4-byte boundary; forecastSubsetSize applies the
            // same padding so the capacity matches.
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());
            TableDirectoryEntry hhea = source_.getTable("hhea");
            if (hhea != null)
            {
                entry.setLength(hhea.getLength());
                dest_.appendFrom(source_, hhea.getOffsetOfTable(), entry.getLength());
                // numberOfHMetrics is the last field of hhea; setting it to the glyph count means
                // every subset glyph has a full width and lsb pair in hmtx.
                dest_.putUShort(dest_.getOffset() - 2, mappings_.size());
            }
            entry.setLength(dest_.getOffset() - entry.getOffsetOfTable());
        }

        protected void putMaxpTable(TableDirectoryEntry entry)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());
            TableDirectoryEntry maxp = source_.getTable("maxp");
            if (maxp != null)
            {
                entry.setLength((long)maxp.getLength());
                dest_.appendFrom(source_, maxp.getOffsetOfTable(), entry.getLength());
                // numGlyphs lives at offset 4 of maxp and must equal the subset glyph count.
                dest_.putUShort(entry.getOffsetOfTable() + 4, mappings_.size());
            }
            entry.setLength((long)(dest_.getOffset() - entry.getOffsetOfTable()));
        }

        protected void putLocaTable(TableDirectoryEntry entry)
        {
            dest_.pad4();

            entry.setOffsetOfTable(dest_.getOffset());

            // With n glyphs this writes n+1 32-bit entries, n*4+4 bytes. locations_ is only
            // allocated by putGlyfTable when the source has a glyf table.
            for (int i = 0; i < locations_.Length; i++)
            {
                dest_.putULong((long)locations_[i]);
            }

            entry.setLength((long)(dest_.getOffset() - entry.getOffsetOfTable()));
        }

        /// <summary>
        /// Copies a named table byte for byte, as is done for prep, fpgm and cvt.
        /// </summary>
        protected void copyTable(TableDirectoryEntry entry, String name)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());
            TableDirectoryEntry e = source_.getTable(name);
            if (e != null)
            {
                entry.setLength((long)e.getLength());
                dest_.appendFrom(source_, e.getOffsetOfTable(), entry.getLength());
            }
            entry.setLength((long)(dest_.getOffset() - entry.getOffsetOfTable()));
        }

        protected void putHmtxTable(TableDirectoryEntry entry)
        {
            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());
            TableDirectoryEntry hmtx = source_.getTable("hmtx");
            if (hmtx != null)
            {
                //for i = each glyph in new font...
                IEnumerator it = mappings_.getNewIndexIterator();

                while (it.MoveNext())
                {
                    int newIndex = IntHelper.intFromObject(it.Current);

                    int index = mappings_.getOldIndex(newIndex);

                    int width = source_.getMetrics()[index].getWidth();

                    dest_.putUShort(width);

                    int lsb = source_.getMetrics()[index].getLSB();

                    dest_.putUShort(lsb);
                }
            }
            entry.setLength((long)(dest_.getOffset() - entry.getOffsetOfTable()));
        }



        protected void putGlyfTable(TableDirectoryEntry entry)
        {

            dest_.pad4();
            entry.setOffsetOfTable(dest_.getOffset());
            TableDirectoryEntry glyf = source_.getTable("glyf");
            if (glyf != null)
            {
                // Size the location table to the number of glyphs in this subset
                locations_ = new int[mappings_.size() + 1];

                int endOfSource = source_.getLocaTable_EndOfTable();
                int numGlyphs_ = mappings_.size();
                int destIndex = 0;//iterator over numGlyphs
                //for i = each glyph in new font...
                IEnumerator it = mappings_.getNewIndexIterator();
                while (it.MoveNext())
                {
                    int newIndex = IntHelper.intFromObject(it.Current);

                    Mapping mapping = mappings_.getMappingFromNewIndex(newIndex);

                    int end = 0;
                    int nextGlyphOffsetIndex = mapping.originalGlyphIndex + 1;
                    // A glyph's length is the next original glyph's offset minus its own. For
                    // example, glyph 5 at offset 100 and glyph 6 at 160 give 60 bytes, and the
                    // last original glyph ends at the end recorded from loca. Empty glyphs copy
                    // nothing and get equal consecutive locations.
                    if (mapping.originalGlyphIndex + 1 < source_.getMetrics().Length)
                    {
                        end = source_.getMetrics()[nextGlyphOffsetIndex].getOffset();
                    }
                    else
                    {
                        end = endOfSource;
                    }
                    int start = source_.getMetrics()[mapping.originalGlyphIndex].getOffset();//start is offset
                    int length = end - start;//bytes to copy
                    // Glyphs are packed back to back with no padding, so each location is the
                    // running distance from the glyf table start.
                    locations_[destIndex] = dest_.getOffset() - entry.getOffsetOfTable();
                    // On the final glyph, the closing entry is set to this glyph's start plus its
                    // length.
                    if (destIndex + 1 == numGlyphs_)
                    {
                        locations_[numGlyphs_] = locations_[destIndex] + length;
                    }
                    // Copy the glyph table entry
                    int global_dest = dest_.getOffset();

                    // global_dest marks where this copy begins in the destination, so the
                    // component indices inside the copy can be rewritten to new indices straight
                    // away.
                    dest_.appendFrom(source_, glyf.getOffsetOfTable() + start, length);
                    // update glyf numbers for this new subset
                    updateComposingGlyphNumbers(global_dest);
                    destIndex++;
                }
            }
            entry.setLength((long)(dest_.getOffset() - entry.getOffsetOfTable()));
        }

        // The length field of the head table must be updated with the
        // appropriate overall checksum.
        protected void writeOverallChecksum()
        {
            // Sums the whole file as 32-bit words; the standard TrueType rule stores 0xB1B0AFBA
            // minus that sum in checkSumAdjustment.
            long calc = dest_.calculateChecksum(0, contentLength_);
            dest_.putULong(offsetOfChecksumAdjustment_, (int)(0xB1B0AFBA - calc));
        }

        //
        // The main magic, here we go.....
        //
        public int subset(TTFileInMemory source, TTFileInMemory destination, Mappings mappings)
        {
            // get method args into member variables
            source_ = source;
            dest_ = destination;
            mappings_ = mappings;

            // Based on installed tables prepare directory entries
            head = dest_.addDirectoryEntry("head");
            // Six entries (head, hhea, loca, maxp, glyf, hmtx) are always registered, and cvt,
            // prep and fpgm only when the source has them, so there are 6 to 9 tables.
            hhea = dest_.addDirectoryEntry("hhea");
            loca = dest_.addDirectoryEntry("loca");
            maxp = dest_.addDirectoryEntry("maxp");
            cvt = null;
            // Table tags are four bytes, so cvt carries a trailing space.
            if (source_.getTable("cvt ") != null)
            {
                cvt = dest_.addDirectoryEntry("cvt ");
            }
            prep = null;
            if (source_.getTable("prep") != null)
            {
                prep = dest_.addDirectoryEntry("prep");
            }
            glyf = dest_.addDirectoryEntry("glyf");

            Boolean useAccurateWidth = false;
            // With useAccurateWidth false, hmtx is always registered and written.
            if (!useAccurateWidth)
            {
                hmtx = dest_.addDirectoryEntry("hmtx");
            }
            fpgm = null;
            if (source_.getTable("fpgm") != null)
            {
                fpgm = dest_.addDirectoryEntry("fpgm");
            }

            // This must run before the size forecast and before any table is written, because it
            // can grow mappings_.
            findCompositeGlyphs();

            // The forecast depends on the completed mapping and the registered entries, so it
            // comes after both.
            dest_.setCapacity(forecastSubsetSize());
            dest_.setOffset(0); // start writing at the beginning of the destination buffer

            dest_.writeSignature();

            short numTables = (short)dest_.getTableCount();
            dest_.putUShort(numTables);

            // With 7 tables, entrySelector is 2 and searchRange is 4*16 = 64; with 8 or 9 tables,
            // entrySelector is 3 and searchRange is 128.
            short entrySelector = (short)(numTables < 8 ? 2 : 3); // log2 of the largest power of 2 <= numTables (6 to 9 tables)
            short multiplier = (short)16;
            short searchRange = (short)((1 << entrySelector) * multiplier);
            dest_.putUShort(searchRange);

            dest_.putUShort(entrySelector);
            // For 7 tables, rangeShift = 112 - 64 = 48; for 9 tables, it is 144 - 128 = 16.
            short rangeShift = (short)((short)(numTables * 16) - searchRange);
            dest_.putUShort(rangeShift);

            dest_.moveToHeadStart();

            // This is where we actually start writing the subset file
            putHeadTable(head);
            putHorizontalHeaderTable(hhea);
            if (!useAccurateWidth)
            {
                putHmtxTable(hmtx);
            }
            putMaxpTable(maxp);
            if (prep != null)
            {
                copyTable(prep, "prep");
            }
            if (fpgm != null)
            {
                copyTable(fpgm, "fpgm");
            }
            if (cvt != null)
            {
                copyTable(cvt, "cvt ");
            }
            putGlyfTable(glyf);
            putLocaTable(loca);

            // Checksums and the directory can only be written once every table's offset and length
            // is known. The overall checksum comes last because it sums everything, directory
            // included.
            dest_.calculateTableChecksums();
            dest_.writeHeaders();
            contentLength_ = dest_.getOffset();
            writeOverallChecksum();

            return contentLength_;
        }
        //
        // As a part of the glyphs to copy over, some fonts include component glyphs.
        // We need to find those component glyphs and put them in a yet another
        // catch-up table as they say.  We keep track of them with the mapping_ field.
        //
        // We should make sure we don't put component glyphs in twice if they are
        // already there.
        //
        protected void  findCompositeGlyphs() {
            // Components are gathered into a separate map and added to mappings_ only after the
            // iteration ends, so mappings_ is not changed while it is being enumerated. Components
            // nested inside other components are found by the recursion in getComponents.
            TableDirectoryEntry entry = source_.getTable("glyf");
            if (entry != null)
            {
                GlyphMetric[] metrics = source_.getMetrics();
                ExtendedMap<int, int> componentsFound = new ExtendedMap<int, int>();
                IEnumerator it = mappings_.getNewIndexIterator();
                while (it.MoveNext()) {
                    int index = IntHelper.intFromObject(it.Current);

                    Mapping mapping = mappings_.getMappingFromNewIndex(index);

                    if (mapping != null)
                    {
                        getComponents(entry, metrics, mapping.originalGlyphIndex, componentsFound);
                    }
                }
                {
                    // Put any missing glyphs in our mapping
                    IEnumerator it2 = componentsFound.Keys.GetEnumerator();
                    while (it2.MoveNext())
                    {
                        int itr = IntHelper.intFromObject(it2.Current);

                        if (!mappings_.containsOldGlyph(itr))
                        {
                            // Only glyphs not yet in the mapping are added, so no old glyph is
                            // mapped twice.
                            mappings_.add(itr, 0);
                        }
                    }
                }
            }
        }

        //
        // Get the offset for the next glyph info in a font-independant fashion
        //
        protected int advanceBasedOnFlags(int flags, int pos)
        {
            // Arguments take 4 bytes as words and 2 as bytes; then a scale adds 2, an x/y scale 4,
            // and a 2x2 matrix 8. For example, words plus an x/y scale advance pos by 8.
            if ((flags & CompositeFlags.ARG_1_AND_2_ARE_WORDS) != 0)
            {
                pos += 2;//Long
                pos += 2;//Long
            }
            else
            {
                pos += 2;
            }
            if ((flags & CompositeFlags.WE_HAVE_A_SCALE) != 0)
            {
                pos += 2;
            }
            else if ((flags & CompositeFlags.WE_HAVE_AN_X_AND_Y_SCALE) != 0)
            {
                pos += 2;//Long
                pos += 2;//Long
            }
            else if ((flags & CompositeFlags.WE_HAVE_A_TWO_BY_TWO) != 0)
            {
                pos += 2;//Long
                pos += 2;//Long
                pos += 2;//Long
                pos += 2;//Long
            }
            return pos;
        }

        protected void getComponents(TableDirectoryEntry sourceEntry, GlyphMetric[] metrics, int srcIndex, ExtendedMap<int, int> components)
        {
            // The check of less than zero is correct because for font specific files
            // the high order bit may mean something so the cast to a short is incorrect.

            bool morecomponents = true;
            // This is the absolute position of the glyph in the source: the glyf table start plus
            // the glyph's loca offset.
            int pos = sourceEntry.getOffsetOfTable() + metrics[srcIndex].getOffset();
            int short_contours = source_.readShort(pos);

            // A non-negative numberOfContours marks a simple glyph with no components; a negative
            // value marks a composite.
            if (short_contours >= 0)
            {
                return;
            }

            // Skips numberOfContours and the four bounding-box shorts to reach the first component
            // record.
            pos += 10;
            while (morecomponents)
            {
                ushort flags = (ushort)source_.readUnsignedShort(pos);
                pos += 2;
                ushort glyphIndex = (ushort)source_.readUnsignedShort(pos);
                pos += 2;
                int intglyphIndex = glyphIndex;
                // Skips indices beyond the glyph count, glyphs already mapped and glyphs already
                // found. The last check also stops endless recursion when components refer to each
                // other.
                if (intglyphIndex < metrics.Length && !mappings_.containsOldGlyph(intglyphIndex) && !components.ContainsKey(intglyphIndex))
                {
                    components[intglyphIndex] = intglyphIndex;
                    getComponents(sourceEntry, metrics, glyphIndex, components);
                }

                pos = advanceBasedOnFlags(flags, pos);

                // The loop ends at the first component record without MORE_COMPONENTS.
                morecomponents = ((flags & CompositeFlags.MORE_COMPONENTS) != 0);
            }
        }

        //
        // When the font has glyphs composed of other glyphs,
        // this method changes the glyph IDs in the composite
        // glyphs to the new value.
        //
        protected void updateComposingGlyphNumbers(int destGlyphOffsetTable)
        {
            bool moreComponents = true;
            int pos = destGlyphOffsetTable;
            // The same composite walk as getComponents, but over the copy in the destination,
            // rewriting each component index in place.
            int short_contours = dest_.readShort(pos);
            if (short_contours >= 0)
            {
                // no need to do anything
                return;
            }

            pos += 10;
            while (moreComponents)
            {
                int flags = dest_.readUnsignedShort(pos);
                pos += 2;
                int glyphIndex = dest_.readUnsignedShort(pos);
                int newIndex = mappings_.getNewIndex(glyphIndex);
                // A component with no new index is left with its original glyph number.
                if (newIndex != Mappings.NOMAP)
                {
                    dest_.putUShort(pos, newIndex);
                }
                pos += 2;

                pos = advanceBasedOnFlags(flags, pos);

                moreComponents = ((flags & CompositeFlags.MORE_COMPONENTS) != 0);
            }
            return;
        }

        int pad4(int size)
        {
            int extra = size % 4;

            // Rounds up to a multiple of 4: 13 gives 16, and 12 stays 12.
            return size + ((4 - extra) % 4);
        }

        // target the _glyf table
        //
        protected int calculateSizeOfGlyfTable(TableDirectoryEntry entry)
        {
            // compute the offset where each of the glyphs will start
            int size = 0;

            // Uses the same length rule as putGlyfTable with no padding between glyphs, so the
            // total equals the bytes that putGlyfTable writes.
            TableDirectoryEntry glyf = source_.getTable("glyf");

            if (glyf != null)
            {
                int endOfSource = source_.getLocaTable_EndOfTable();
                int numGlyphs_ = mappings_.size();
                int destIndex = 0;//iterator over numGlyphs
                IEnumerator it = mappings_.getNewIndexIterator();
                while (it.MoveNext())
                {
                    int newIndex = IntHelper.intFromObject(it.Current);

                    Mapping mapping = mappings_.getMappingFromNewIndex(newIndex);

                    int end = 0;
                    int nextGlyphOffsetIndex = mapping.originalGlyphIndex + 1;
                    if (mapping.originalGlyphIndex + 1 < source_.getMetrics().Length)
                    {
                        end = source_.getMetrics()[nextGlyphOffsetIndex].getOffset();
                    }
                    else
                    {
                        end = endOfSource;
                    }
                    int start = source_.getMetrics()[mapping.originalGlyphIndex].getOffset();//start is offset
                    int length = end - start;//bytes to copy

                    size += length;//((length+3) pad 4BYTE increment.
                    destIndex++;
                }
            }
            return size;
        }

        //
        // This routine lays out how big the entire file is going to be.  Vital information
        // for subsetting.  NOTE currently we are always including all the TThints tables
        //
        private int forecastSubsetSize()
        {
            int length = 0;

            // The offset table header is 12 bytes, and each directory record adds 16.
            length = 12;

            int numtables = 0;

            // head
            numtables++;

            //hhea
            numtables++;

            // hmtx
            numtables++;

            // maxp
            if (maxp != null)
            {
                numtables++;
            }

            // prep
            if (prep != null)
            {
                numtables++;
            }

            // fpgm
            if (fpgm != null)
            {
                numtables++;
            }

            // cvt
            if (cvt != null)
            {
                numtables++;
            }

            // glyf
            numtables++;

            // loca
            numtables++;

            length += numtables * 16;

            // head is a size of 54 bytes (if it exists)
            TableDirectoryEntry head = source_.getTable("head");
            if (head != null)
            {
                length += head.getLength();
            }

            // hhea
            head = source_.getTable("hhea");
            if (head != null)
            {
                length = pad4(length);
                length += head.getLength();
            }

            // left side bearing
            length = pad4(length);
            // hmtx holds 4 bytes per glyph, matching putHmtxTable.
            length += mappings_.size() * 4;

            // maxp
            head = source_.getTable("maxp");
            if (head != null)
            {
                length = pad4(length);
                length += head.getLength();
            }

            // prep
            head = source_.getTable("prep");
            if (head != null)
            {
                length = pad4(length);
                length += head.getLength();
            }

            // fpgm
            head = source_.getTable("fpgm");
            if (head != null)
            {
                length = pad4(length);
                length += head.getLength();
            }

            // cvt
            head = source_.getTable("cvt ");
            if (head != null)
            {
                length = pad4(length);
                length += head.getLength();
            }

            length = pad4(length);
            length += calculateSizeOfGlyfTable(glyf);
            length = pad4(length);
            // loca holds n+1 four-byte entries, matching putLocaTable.
            length += (mappings_.size() + 1) * 4;//locations

            return length;
        }
    }
}
