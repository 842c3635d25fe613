/*
 * Parses a TrueType or OpenType font held in a byte buffer (the inherited `_data`, read through
 * the shared cursor `m_offset`) into table objects and per-glyph metrics, and also serves as a
 * writable buffer when a subset font is assembled. Callers load the bytes with Load or load, then
 * read the table directory; for a collection they first call readTTCCollectionTable and pass a
 * getCollectionOffset result as the start. Each table reader then moves the cursor to its table's
 * offset. The readers depend on each other: readMaxp and readHhea before readHmtx, readHead and
 * readHmtx before readLoca, readHmtx before readCmap or readPostTable, and initialiseAnsiWidths
 * before readCmap. Getters fall back to zero or fixed defaults when a table has not been read.
 */
using System;
using System.Collections.Generic;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.fonts.truetype.tables;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.fonts
{

    /// <summary>
    /// Every reader below repositions the single cursor `m_offset`, so after any call the cursor
    /// sits wherever that reader stopped. No caller may assume a position survives a call into
    /// another reader.
    /// </summary>
    internal class TTFileInMemory : LowLevelFile
    {
        /// <summary>
        /// Filled by both cmap readers, keyed by the raw character code from the subtable (not the
        /// symbol-adjusted key), with the advance width of the mapped glyph in font units.
        /// </summary>
        private ExtendedMap<int, int> m_widthsForCharacterCode = new ExtendedMap<int, int>();
        /// <summary>
        /// Number of fonts declared in a TTC header; stays zero unless readTTCCollectionTable runs.
        /// </summary>
        private long m_numFontsInCollection;
        /// <summary>
        /// Start offsets of each font in a collection, stored in file order and looked up from 1 by
        /// getCollectionOffset.
        /// </summary>
        private long[] m_collectionOffsets;
        /// <summary>
        /// 256 widths indexed by single-byte code, created by initialiseAnsiWidths and partly
        /// overwritten while a format 4 cmap is read.
        /// </summary>
        private int[] m_ansiWidths;
        /// <summary>
        /// Tracks the lowest and highest character codes seen in cmap subtables; a firstChar of -1
        /// is treated as unset. readFormat4CMAP replaces it on every call, while readFormat12CMAP
        /// creates it only when missing. So the range covers the last format 4 subtable read plus
        /// any format 12 subtables after it.
        /// </summary>
        private ControlData m_controlData;
        private string m_fileName;
        /// <summary>
        /// Set by readCmap from each Windows subtable with encoding 0 or 1; when both are present,
        /// the one later in the cmap directory decides.
        /// </summary>
        private bool m_isSymbolFont;

        private static bool debug = false;
        /// <summary>
        /// Name records whose languageID is in this set go into ReadNameTable's fallback list;
        /// every other languageID is read in the first two passes.
        /// </summary>
        private static HashSet<int> nonEnglishLCIDs = new HashSet<int>() { LCID_Chinese, LCID_Chinese_PRC, LCID_Chinese_Hong_Kong, LCID_Chinese_Singapore, LCID_Chinese_Taiwan, LCID_Japanese, LCID_Korean };
        /// <summary>
        /// One entry per glyph id, holding the advance width and side bearing from hmtx, the glyph
        /// offset from loca, and the character codes that cmap maps to the glyph.
        /// </summary>
        private GlyphMetric[] m_metricsHorizontal;
        /// <summary>
        /// Upper bound for post table name indices that refer to the standard Macintosh glyph order
        /// rather than to a custom string.
        /// </summary>
        public const int GLYPHS_IN_MAC_STANDARD_ORDER = 257;
        private ExtendedMap<object, object> _gsubInputToOutputGlyphIndexMap = new ExtendedMap<object, object>();
        private KerningTable m_kerningTable;
        /// <summary>
        /// Filled either by ReadTableDirectory from a font, or entry by entry through
        /// addDirectoryEntry; all offset lookups in the readers go through it.
        /// </summary>
        public TableDirectory m_tableDirectory = new TableDirectory();
        private HeadTable m_headTable;
        private MAXPTable m_maxpTable;
        private LocaTable m_locaTable;
        private NameTable m_nameTable;

        private HorizontalHeaderTable m_horizontalHeaderTable;
        public GPOSTable m_GPOSTable;
        private PCLTTable m_pcltTable;

        private PostTable m_postTable;
        private OS2Table m_os2Table;
        private bool m_isAdobeRoman = false;

        /// <summary>
        /// Name IDs from the TrueType name table compared against NameRecord.nameID in
        /// ReadNameTable.
        /// </summary>
        private const int NAMEID_NAME = 1;
        private const int NAMEID_STYLE = 2;
        private const int NAMEID_FULLNAME = 4;
        /// <summary>
        /// Windows language identifiers that are gathered into nonEnglishLCIDs.
        /// </summary>
        private const int LCID_Chinese = 4;
        private const int LCID_Chinese_PRC = 2052;
        private const int LCID_Chinese_Hong_Kong = 3076;
        private const int LCID_Chinese_Singapore = 4100;
        private const int LCID_Chinese_Taiwan = 1028;
        private const int LCID_Japanese = 1041;
        private const int LCID_Korean = 1042;
        private const int LANGUAGE_ID_ENGLISH = 0;

        public TTFileInMemory()
        {
        }
        /// <summary>
        /// Returns 0 until readHhea has run; otherwise returns the raw hhea value in font units,
        /// not converted to PDF units.
        /// </summary>
        public int getHHEA_Ascender()
        {
            if (m_horizontalHeaderTable == null)
            {
                return 0;
            }
            return m_horizontalHeaderTable.ascender;
        }
        public int getHHEA_Descender()
        {
            if (m_horizontalHeaderTable == null)
            {
                return 0;
            }
            return m_horizontalHeaderTable.descender;
        }
        public void setIsAdobeRoman(bool b)
        {
            m_isAdobeRoman = b;
        }

        /// <summary>
        /// Adds an entry to the shared directory; ReadTableDirectory creates the entry for each tag
        /// it parses through the same call.
        /// </summary>
        public TableDirectoryEntry addDirectoryEntry(String name)
        {
            return m_tableDirectory.addDirectoryEntry(name);
        }

        public bool getIsAdobeRoman()
        {
            return m_isAdobeRoman;
        }

        /// <summary>
        /// Glyph 0 is the .notdef glyph, so its advance width is the width used for unmapped codes.
        /// The method returns 0 when hmtx has not been read or held no glyphs.
        /// </summary>
        public int getWidthOfNoDefCharacter()
        {
            if (m_metricsHorizontal == null || m_metricsHorizontal.Length == 0)
            {
                return 0;
            }
            return m_metricsHorizontal[0].getWidth();
        }

        public GlyphMetric[] getMetrics()
        {
            return m_metricsHorizontal;
        }

        public NameTable GetNameTable()
        {
            return m_nameTable;
        }

        public bool tableExists(String name)
        {
            return m_tableDirectory.tableExists(name);
        }

        /// <summary>
        /// Scaling is left to the head table, which holds unitsPerEm. If readHead has not run, the
        /// value comes back unchanged in font units.
        /// </summary>
        public int convertToPDFUnits(int n)
        {
            if (m_headTable != null)
            {
                return m_headTable.convertTTFToPDF(n);
            }
            return n;
        }


        public TableDirectoryEntry getTable(String s)
        {
            return m_tableDirectory.getEntry(s);
        }

        public HeadTable getHeadTable()
        {
            return m_headTable;
        }

        public HorizontalHeaderTable getHorizontalHeaderTable()
        {
            return m_horizontalHeaderTable;
        }

        /// <summary>
        /// Allocates a new zero-filled buffer of n bytes and drops any earlier content. appendFrom
        /// and the directory writer then fill it at the cursor.
        /// </summary>
        public void setCapacity(int n)
        {
            try
            {
                _data = new byte[n];
            }
            catch (OutOfMemoryException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns 0 before any buffer exists.
        /// </summary>
        public int getCapacity()
        {
            if (_data == null)
            {
                return 0;
            }
            return _data.Length;
        }

        public String getFileName()
        {
            return m_fileName;
        }

        /// <summary>
        /// The file name is stored before loading so that getFileName works even if the load fails.
        /// Any failure, including an empty buffer, is logged and rethrown wrapped in IbexException,
        /// so callers only need to handle that type.
        /// </summary>
        public void Load(RenderingContext rc, String fileName)
        {
            m_fileName = fileName;
            try
            {
                loadData(rc, fileName);
                if (_data == null || _data.Length == 0)
                {
                    throw new IbexException("Failed to load font data for " + fileName);
                }
                // Reset so that later readers start from the beginning of the font bytes.
                m_offset = 0;
            }
            catch (Exception e)
            {
                Logger.getLogger().warning(e);

                throw new IbexException(e);
            }
        }

        /// <summary>
        /// Same contract as Load, but for bytes already in memory. No file name is recorded, so
        /// getFileName keeps whatever value it held before.
        /// </summary>
        public void load(RenderingContext rc, byte[] font_data)
        {
            try
            {

                loadData(rc, font_data);
                if (_data == null || _data.Length == 0)
                {
                    throw new IbexException("Failed to load font data for in memory font");
                }
                m_offset = 0;
            }
            catch (Exception e)
            {
                Logger.getLogger().warning(e);
                throw new IbexException(e);
            }
        }

        /// <summary>
        /// start_offset is 0 for a single font, or a value from getCollectionOffset for a font
        /// inside a collection. The header is a 4-byte version followed by four uint16 fields. Each
        /// table record then takes 16 bytes: tag, checksum, offset and length. Table offsets are
        /// absolute positions in the buffer, which is why later readers can use them directly.
        /// </summary>
        public TableDirectory ReadTableDirectory(int start_offset)
        {
            m_offset = start_offset;  /* skip scaler type, c b a 0. */

            m_offset += 4;//skip 10 10 00 00
            /* Read the directory header. */
            m_tableDirectory.setNumTablesRead(readUnsignedShort());
            m_tableDirectory.searchRange = readUnsignedShort();
            m_tableDirectory.entrySelector = readUnsignedShort();
            m_tableDirectory.rangeShift = readUnsignedShort();


            /* Now read the entries. */
            for (int i = 0; i < m_tableDirectory.getNumTables(); i++)
            {
                // The four tag bytes become a string such as "cmap" or "OS/2", and that string is
                // the key every reader later passes to getOffsetForTable.
                String tag = read4ByteAnsiString();
                TableDirectoryEntry tde = m_tableDirectory.addDirectoryEntry(tag);
                tde.setTag(tag);
                tde.setChecksum(readUnsignedLong());
                tde.setOffsetOfTable(readUnsignedLong());
                tde.setLength(readUnsignedLong());
            }
            if (debug)
            {
            }
            return m_tableDirectory;
        }


        /// <summary>
        /// Only numGlyphs is taken; it sits right after the 4-byte version. readHmtx and readLoca
        /// size and walk their arrays with it, so this must run before them.
        /// </summary>
        public void readMaxp()
        {
            m_maxpTable = new MAXPTable();
            m_offset = m_tableDirectory.getOffsetForTable("maxp");
            m_offset += 4;//skip version
            m_maxpTable.numberOfGlyphs = readUnsignedShort();
        }

        public int getNumberOfGlyphs()
        {
            if (m_maxpTable == null)
            {
                return 0;
            }
            return m_maxpTable.numberOfGlyphs;
        }


        /// <summary>
        /// Fields are reached by fixed skips: 18 bytes bring the cursor to unitsPerEm, and 16 more
        /// skip the two 8-byte timestamps before the bounding box. The head table must be read
        /// before readLoca and before any convertToPDFUnits call that should scale.
        /// </summary>
        public void readHead()
        {
            m_headTable = new HeadTable();
            m_offset = m_tableDirectory.getOffsetForTable("head");
            m_offset += 4; //skip version number 
            m_offset += 4; //skip font revision 
            m_offset += 4; //skip checksum adjustment 
            m_offset += 4; //skip magic number 
            m_offset += 2; //skip flags 
            m_headTable.setUnitsPerEM(readUnsignedShort());//16
            // these are actually unsigned but short should be OK for anything we're interested in, so it should work.
            m_offset += 8; //skip created 
            m_offset += 8; //skip modified 



            m_headTable.xMin = readShort();
            m_headTable.yMin = readShort();
            m_headTable.xMax = readShort();
            m_headTable.yMax = readShort();


            m_headTable.macStyle = readUnsignedShort();
            m_headTable.smallestReadablePX = readUnsignedShort();
            m_offset += 2;//skip fontDirectionHint 

            // indexToLocFormat decides how readLoca reads each entry.
            int indexToLocFormat = readShort();


            // Only 0 selects the short format, where readLoca doubles 16-bit values. Any other
            // value, not just 1, selects 32-bit offsets.
            if (indexToLocFormat == 0)
            {
                m_headTable.formatOfLocaTable = 0;
            }
            else
            {
                m_headTable.formatOfLocaTable = 1;
            }



        }

        /// <summary>
        /// After the 4-byte version come seven signed 16-bit metrics, then 16 skipped bytes (caret
        /// fields, reserved words, metricDataFormat). numberOfHMetrics is therefore read from byte
        /// 34 of the table.
        /// </summary>
        public void readHhea()
        {
            m_horizontalHeaderTable = new HorizontalHeaderTable();
            m_offset = m_tableDirectory.getOffsetForTable("hhea");
            m_offset += 4;//skip version

            m_horizontalHeaderTable.ascender = readShort();
            m_horizontalHeaderTable.descender = readShort();
            m_horizontalHeaderTable.lineGap = readFWord();
            m_horizontalHeaderTable.advanceWidthMax = readFWord();
            m_horizontalHeaderTable.minLeftSideBearing = readFWord();
            m_horizontalHeaderTable.minRightSideBearing = readFWord();
            m_horizontalHeaderTable.xMaxExtent = readFWord();


            m_offset += 2;//skip caretSlopeRise
            m_offset += 2;//skip caretSlopeRun 
            m_offset += 2;//skip caretOffset 
            m_offset += 2;//skip Reserved/reserved 
            m_offset += 2; // skip reserved 
            m_offset += 2; //skip reserved 
            m_offset += 2; //skip reserved 
            m_offset += 2; //skip metricDataFormat 


            m_horizontalHeaderTable.numberOfHMetrics = readUnsignedShort();

        }

        /// <summary>
        /// Relies on the header stored by readHhea and on the glyph count from readMaxp; either
        /// missing makes this fail or size the array from numberOfHMetrics alone.
        /// </summary>
        public void readHmtx(HorizontalHeaderTable hhea)
        {


            int nGlyphs = getNumberOfGlyphs();
            m_offset = m_tableDirectory.getOffsetForTable("hmtx");

            // The array covers every glyph id below either count. For example, with
            // numberOfHMetrics 3 and 5 glyphs, entries 0 to 2 are read from the table and entries
            // 3 and 4 are filled by the second loop.
            int no = Math.Max(m_horizontalHeaderTable.numberOfHMetrics, nGlyphs);
            m_metricsHorizontal = new GlyphMetric[no];

            for (int i = 0; i < m_metricsHorizontal.Length; i++)
            {
                m_metricsHorizontal[i] = new GlyphMetric();
            }
            int c = 0;
            int advanceWidth = 0;
            int lsb = 0;
            for (; c < m_horizontalHeaderTable.numberOfHMetrics; c++)
            {
                advanceWidth = readUnsignedFWord();
                lsb = readUnsignedFWord();
                m_metricsHorizontal[c].setWidth(advanceWidth);
                m_metricsHorizontal[c].setLSB(lsb);
            }

            // Glyphs past numberOfHMetrics repeat the last width and side bearing read. If
            // numberOfHMetrics is 0, they get 0 for both.
            for (; c < m_metricsHorizontal.Length; c++)
            {
                m_metricsHorizontal[c].setWidth(advanceWidth);
                m_metricsHorizontal[c].setLSB(lsb);
            }
        }


        /// <summary>
        /// Expects the cursor just after the format field of a format 0 subtable. It skips length
        /// and language, then maps codes 0 to 255 to one-byte glyph ids in order.
        /// </summary>
        public ExtendedMap<int, int> readFormat0()
        {
            ExtendedMap<int, int> unicodeCodeToGlyphIndex = new ExtendedMap<int, int>();

            m_offset += 2;//      skip length-6);
            m_offset += 2;//      skip language
            for (int i = 0; i < 256; i++)
            {
                unicodeCodeToGlyphIndex[i] = readUnsignedByte();
            }
            return unicodeCodeToGlyphIndex;
        }

        /// <summary>
        /// Glyph ids outside the metrics array are ignored, so a cmap entry pointing past the last
        /// glyph does not throw here.
        /// </summary>
        private void updateListOfUnicodesForGlpyh(int glyphIndex, int unicodeCode)
        {
            if (glyphIndex >= 0 && glyphIndex < m_metricsHorizontal.Length)
            {
                m_metricsHorizontal[glyphIndex].addUnicode(unicodeCode);
            }
            else
            {

            }
        }


        /// <summary>
        /// For each single-byte code that the caller registered against this Unicode value, that
        /// code's slot in m_ansiWidths takes the glyph's width. Glyph 0 is excluded, so such codes
        /// keep the .notdef default from initialiseAnsiWidths. The ansi codes are used as indices,
        /// so they must be 0 to 255, and initialiseAnsiWidths must have run.
        /// </summary>
        private void Format4_UpdateAnsiCodesForUnicodeValue(ExtendedMap<int, ExtendedList<int>> XansiCodesForUnicodeValue,
          int glyphIndex,
          int unicodeCode)
        {
            if (XansiCodesForUnicodeValue.ContainsKey(unicodeCode))
            {
                ExtendedList<int> ansi_codes = XansiCodesForUnicodeValue[unicodeCode];
                System.Collections.IEnumerator ienum = (System.Collections.IEnumerator)ansi_codes.GetEnumerator();
                while (ienum.MoveNext())
                {
                    int ansi_code = IntHelper.intFromObject(ienum.Current);
                    if (glyphIndex > 0 && glyphIndex < m_metricsHorizontal.Length)
                    {
                        m_ansiWidths[ansi_code] = m_metricsHorizontal[glyphIndex].getWidth();
                    }
                }
            }
        }


        /// <summary>
        /// Without an OS/2 table, a default object is returned and still stored, so loadedOS2Table
        /// reports true afterwards.
        /// </summary>
        public OS2Table ReadOS2Table()
        {
            m_os2Table = new OS2Table();
            if (!m_tableDirectory.tableExists("OS/2"))
            {
                // use default values 
                m_os2Table.embeddable = true;
                return m_os2Table;
            }
            m_offset = m_tableDirectory.getOffsetForTable("OS/2");
            // Skips version and xAvgCharWidth to reach usWeightClass; usWidthClass is skipped
            // next.
            m_offset += 2;
            m_offset += 2;
            m_os2Table.usWeightClass = readUnsignedShort();
            m_offset += 2;
            readShort();  /* fsType*/

            m_os2Table.embeddable = true;
            // The three reads skip subscript x size, y size and x offset, leaving the cursor on
            // the subscript y offset; the same pattern repeats for superscript.
            readShort();
            readShort();
            readShort();
            m_os2Table.ySubscriptYOffset = readShort();
            readShort();
            readShort();
            readShort();
            m_os2Table.ySuperscriptYOffset = readShort();
            m_os2Table.yStrikeoutSize = readShort();
            m_os2Table.yStrikeoutPosition = readShort();

            // Family class, the 10 PANOSE bytes, four 32-bit Unicode range words and the 4-byte
            // vendor id are all skipped to reach fsSelection.
            readShort(); /* sFamily; */
            for (int i = 0; i < 10; i++)
            {
                readByte(); /* bFamilyType, etc. */
            }
            readUnsignedLong();
            readUnsignedLong();
            readUnsignedLong();
            readUnsignedLong();

            readByte();
            readByte();
            readByte();
            readByte();
            m_os2Table.selection = readUnsignedShort(); //* fsSelection; 

            return m_os2Table;
        }


        /// <summary>
        /// True once ReadOS2Table has run, whether or not the font had the table.
        /// </summary>
        public bool loadedOS2Table()
        {
            return m_os2Table != null;
        }

        public int getOS2YSuperscriptYOffset()
        {
            if (m_os2Table == null)
            {
                return 0;
            }
            return m_os2Table.ySuperscriptYOffset;
        }

        public int getOS2YSubscriptYOffset()
        {
            if (m_os2Table == null)
            {
                return 0;
            }
            return m_os2Table.ySubscriptYOffset;
        }
        public int getOS2YStrikeoutSize()
        {
            if (m_os2Table == null)
            {
                return 0;
            }
            return m_os2Table.yStrikeoutSize;
        }

        public int getOS2YStrikeoutPosition()
        {
            if (m_os2Table == null)
            {
                return 0;
            }
            return m_os2Table.yStrikeoutPosition;
        }


        /// <summary>
        /// Reads numGlyphs + 1 offsets: one start offset per glyph, plus a final entry marking the
        /// end of the glyf data. readHead, readMaxp and readHmtx must already have run, because the
        /// format flag and the metrics array are used here.
        /// </summary>
        public void readLoca()
        {
            int no_glyphs = getNumberOfGlyphs();

            m_offset = m_tableDirectory.getOffsetForTable("loca");


            /* numberOfGlyphs entries. */
            for (int i = 0; i < no_glyphs + 1; i++)
            {
                int offset = 0;
                if (m_headTable.formatOfLocaTable == 1)
                {
                    offset = (int)readUnsignedLong();
                }
                else
                {
                    // Short entries store half the byte offset, so a stored 0x0040 becomes 128.
                    offset = readUnsignedShort();
                    offset = offset * 2;
                }
                if (i < no_glyphs)
                {
                    m_metricsHorizontal[i].setOffset(offset);
                }
                else
                {
                    // m_locaTable exists only after this last iteration, so
                    // getLocaTable_EndOfTable needs a completed readLoca.
                    m_locaTable = new LocaTable();
                    m_locaTable.setEndOfTable(offset);
                }
            }
        }

        /// <summary>
        /// The header holds version, record count and the offset of string storage from the table
        /// start; each 12-byte record follows. Names are filled in three passes of falling
        /// preference. Records from nonEnglishLCIDs are used only for fields the first two passes
        /// left empty, except that extra font names from them are always kept.
        /// </summary>
        public void ReadNameTable()
        {
            m_nameTable = new NameTable();

            m_offset = m_tableDirectory.getOffsetForTable("name");
            // Remembered because string positions are relative to the table start plus the storage
            // offset.
            int startOfTable = m_offset;
            m_offset += 2; // skip version
            int count = readUnsignedShort();
            int xstringsOffset = readUnsignedShort();

            // build a list of NameRecords and sort them to assist reading messages in a predictable order
            // avoids confusion when multiple translations exist
            List<NameRecord> nameRecords = new List<NameRecord>();
            // hold records for non-English language names so that, if English names do not exist,
            // we can use the non-English language names instead
            List<NameRecord> non_english_name_records = new List<NameRecord>();

            for (int i = 0; i < count; i++)
            {
                NameRecord record = new NameRecord();
                record.platformID = readUnsignedShort();
                record.encodingID = readUnsignedShort();
                record.languageID = readUnsignedShort();
                record.nameID = readUnsignedShort();
                record.stringLength = readUnsignedShort();
                record.offsetToThisString = readUnsignedShort();

                if (nonEnglishLCIDs.Contains(record.languageID))
                {
                    non_english_name_records.Add(record);
                }
                else
                {
                    // everything else is considered "English", as we don't have a comprehensive list of language ids;
                    // I've made this decision because I believe that a user reviewing a regulatory document will be
                    // able to read English messages
                    nameRecords.Add(record);
                }
            }

            // read English names in preference to non-English
            // first, read the 3 name fields prefering windows messages, as these have been fully unicode decoded 
            foreach (NameRecord record in nameRecords)
            {
                // Pass one reads only platform 3 records, as UTF-16. Every matching record
                // overwrites the field, so when several Windows records share a nameID, the last
                // one in record order wins.
                if (record.platformID != 3)
                {
                    continue;
                }
                // read font name 
                if (record.nameID == NAMEID_NAME)
                {
                    // String position = table start + storage offset + record offset; for example
                    // 1000 + 300 + 20 reads from byte 1320.
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    m_nameTable.fontName = readUnicodeString(record.stringLength);
                }
                else if (record.nameID == NAMEID_STYLE)
                {// read style field
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    m_nameTable.style = readUnicodeString(record.stringLength);
                }
                else if (record.nameID == NAMEID_FULLNAME)
                {// read fullname field 
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    m_nameTable.fullName = readUnicodeString(record.stringLength);
                }
            }

            // second, for any name fields not successfully read above, attempt to read using non-windows entries
            foreach (NameRecord record in nameRecords)
            {
                // Pass two skips platform 3 and only fills fields that are still the empty string.
                // Platform 0 strings are read as UTF-16 and other platforms byte by byte.
                if (record.platformID == 3)
                {
                    continue;
                }
                if (record.nameID == NAMEID_NAME && m_nameTable.fontName == "")
                {
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    if (record.platformID == 0)
                    {
                        m_nameTable.fontName = readUnicodeString(record.stringLength);
                    }
                    else
                    {
                        m_nameTable.fontName = readString(record.stringLength);
                    }
                }
                else if (record.nameID == NAMEID_STYLE && m_nameTable.style == "")
                {
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    if (record.platformID == 0)
                    {
                        m_nameTable.style = readUnicodeString(record.stringLength);
                    }
                    else
                    {
                        m_nameTable.style = readString(record.stringLength);
                    }

                }
                else if (record.nameID == NAMEID_FULLNAME && m_nameTable.fullName == "")
                {
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    if (record.platformID == 0)
                    {
                        m_nameTable.fullName = readUnicodeString(record.stringLength);
                    }
                    else
                    {
                        m_nameTable.fullName = readString(record.stringLength);
                    }
                }
            }

            // third, for all name fields not successfully read above, attempt to read from non-English name records
            foreach (NameRecord record in non_english_name_records)
            {
                // In pass three, font names from these records are read for every record, not only
                // when empty. The first fills fontName if it is still empty; every later one, or
                // every one if an earlier pass set fontName, goes to additionalFontNames.
                if (record.nameID == NAMEID_NAME)
                {
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    string name;
                    // Here both platform 0 and platform 3 strings are read as UTF-16; any other
                    // platform is read byte by byte.
                    if (record.platformID == 0 || record.platformID == 3)
                    {
                        name = readUnicodeString(record.stringLength);
                    }
                    else
                    {
                        name = readString(record.stringLength);
                    }
                    if (m_nameTable.fontName == "")
                    {
                        m_nameTable.fontName = name;
                    }
                    else
                    {
                        m_nameTable.additionalFontNames.Add(name);
                    }
                }
                else if (record.nameID == NAMEID_STYLE && m_nameTable.style == "")
                {
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    if (record.platformID == 0 || record.platformID == 3)
                    {
                        m_nameTable.style = readUnicodeString(record.stringLength);
                    }
                    else
                    {
                        m_nameTable.style = readString(record.stringLength);
                    }
                }
                else if (record.nameID == NAMEID_FULLNAME && m_nameTable.fullName == "")
                {
                    m_offset = startOfTable + xstringsOffset + record.offsetToThisString;
                    if (record.platformID == 0 || record.platformID == 3)
                    {
                        m_nameTable.fullName = readUnicodeString(record.stringLength);
                    }
                    else
                    {
                        m_nameTable.fullName = readString(record.stringLength);
                    }
                }
            }
        }


        /// <summary>
        /// Optional table: when absent, the field is left unchanged and returned, which is null
        /// unless an earlier call filled it. xHeight is read at byte 10, capHeight at byte 16 and
        /// serifStyle at byte 52 of the table.
        /// </summary>
        public PCLTTable readPclt()
        {
            // optional
            if (m_tableDirectory.tableExists("PCLT"))
            {
                m_pcltTable = new PCLTTable();
                m_offset = m_tableDirectory.getOffsetForTable("PCLT");
                m_offset += 4;  // version
                m_offset += 4;  // skip fontNumber
                m_offset += 2;  // skip pitch
                m_pcltTable.xHeight = readUnsignedShort();
                m_offset += 2;  // skip style
                m_offset += 2;  // skip typeFamily
                m_pcltTable.capHeight = readUnsignedShort();
                m_offset += 2;  // skip symbolSet 
                m_offset += 16; // skip typeface
                m_offset += 8;  // skip characterComplement
                m_offset += 6;  // skip fileName
                m_offset++;     // skip strokeWeight
                m_offset++;     // skip widthType
                m_pcltTable.serifStyle = readByte();
            }
            return m_pcltTable;
        }

        /// <summary>
        /// Returns null until readPclt finds a PCLT table.
        /// </summary>
        public PCLTTable getPCLT()
        {
            return m_pcltTable;
        }

        /// <summary>
        /// reads the postscript table
        /// </summary>
        public void readPostTable()
        {
            // The fixed header is 32 bytes: version, italic angle, underline position and
            // thickness, fixed-pitch flag, and four memory fields that are skipped.
            m_postTable = new PostTable();
            m_offset = m_tableDirectory.getOffsetForTable("post");

            // The version is a 16.16 fixed value, so 0x00010000 is 1.0 and 0x00020000 is 2.0. Only
            // those two are matched below; other versions stop after the header.
            long headerType = readLong();
            m_postTable.italicAngle = readFixed1616();
            m_postTable.underlinePosition = readShort();
            m_postTable.underlineThickness = readShort();
            m_postTable.fixedPitch = readUnsignedLong();
            m_offset += 4;  // skip minMemType42
            m_offset += 4;  // skip maxMemType42
            m_offset += 4;  // skip minMemType1
            m_offset += 4;  // skip maxMemType1

            if (headerType == 0x00010000L)
            {
                /* If the format is 1.0 then we can ignore the remaining bytes. */
            }
            else if (headerType == 0x00020000L)
            {
                // Version 2.0 adds a glyph count and one uint16 name index per glyph. Indices
                // above 257 each count one custom name, stored after the index array.
                int number_of_glyphs = readUnsignedShort();
                int[] glyph_name_index = new int[number_of_glyphs];
                int extra_string_count = 0;
                for (int i = 0; i < number_of_glyphs; i++)
                {
                    glyph_name_index[i] = readUnsignedShort();
                    if (glyph_name_index[i] > 257)
                    {
                        extra_string_count++;
                    }
                }
                String[] extra_name_strings = new String[extra_string_count];
                for (int i = 0; i < extra_name_strings.Length; i++)
                {
                    // Each custom name is a Pascal string: a length byte followed by that many
                    // bytes, so the strings are read in sequence.
                    int n = readUnsignedByte();
                    extra_name_strings[i] = readString(n);
                }
                for (int i = 0; i < number_of_glyphs; i++)
                {
                    int index = glyph_name_index[i];
                    if (index >= 0 && index <= GLYPHS_IN_MAC_STANDARD_ORDER && i < m_metricsHorizontal.Length)
                    {
                        /*  Use this value at once. */
                    }
                    else
                    {
                        if (index <= 32767 && i < m_metricsHorizontal.Length)
                        {
                            index -= 258;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a version 0 kern header: version and subtable count, then for each subtable its
        /// version, length and coverage. Nothing here checks for the table first, so callers should
        /// test tableExists("kern") before calling.
        /// </summary>
        public void readKerningTable()
        {
            m_kerningTable = new KerningTable();
            m_offset = m_tableDirectory.getOffsetForTable("kern");
            m_offset += 2;//      skip version number
            m_kerningTable.nTables = readUnsignedShort();
            m_kerningTable.subTables = new KerningSubTable[m_kerningTable.nTables];
            for (int i = 0; i < m_kerningTable.subTables.Length; i++)
            {
                m_kerningTable.subTables[i] = new KerningSubTable();
                m_kerningTable.subTables[i].version = readUnsignedShort();
                m_kerningTable.subTables[i].length = readUnsignedShort();
                m_kerningTable.subTables[i].coverage = readUnsignedShort();
                KerningSubTable kst = m_kerningTable.subTables[i];
                // Only format 0 subtables have their pairs read, after nPairs and three skipped
                // search fields.
                if (kst.getFormat() == 0)
                {
                    kst.nPairs = readUnsignedShort();
                    m_offset += 2; // skip searchRange
                    m_offset += 2; // skip entrySelector
                    m_offset += 2; // skip rangeShift
                    kst.allocateSpaceForPairs(kst.nPairs);
                    for (int j = 0; j < kst.nPairs; j++)
                    {
                        // Pairs are packed three ints per pair (left glyph, right glyph, signed
                        // adjustment), so pair 2 occupies data[6] to data[8].
                        int index = j * 3;
                        kst.data[index] = readUnsignedShort();
                        kst.data[index + 1] = readUnsignedShort();
                        kst.data[index + 2] = readFWord();
                    }
                }
            }
        }

        /// <summary>
        /// An FWORD is a signed 16-bit value in font units.
        /// </summary>
        private int readFWord()
        {
            return readShort();
        }

        public TableDirectoryEntry getTableDirectoryEntry(String name)
        {
            return m_tableDirectory.getEntry(name);
        }

        // ---------------- fixing subset :8-(
          
        public void moveToHeadStart()
        {
            m_offset = calculateHeadStart();
        }


        /// <summary>
        /// For example, 9 tables give 12 + 9 × 16 = 156. Only the directory's table count is used,
        /// so that count must be final before writing begins.
        /// </summary>
        public int calculateHeadStart()
        {
            int offset = 12;
            offset += (m_tableDirectory.getNumTables() * 16);
            return offset;
        }

        /// <summary>
        /// Copies len bytes from source_'s buffer into this buffer at the cursor and advances the
        /// cursor. Array.Copy throws if either range runs past its buffer, so setCapacity must have
        /// reserved enough space.
        /// </summary>
        public void appendFrom(TTFileInMemory source_, int sourceOffset, int len)
        {
            Array.Copy(source_._data, sourceOffset, _data, m_offset, len);
            m_offset += len;
        }

        public int getTableCount()
        {
            return m_tableDirectory.getTableCount();
        }

        /// <summary>
        /// Passes this instance so the directory can call calculateChecksum over the bytes written
        /// here.
        /// </summary>
        public void calculateTableChecksums()
        {
            m_tableDirectory.calculateTableChecksums(this);
        }

        /// <summary>
        /// Sums big-endian 32-bit words modulo 2^32, as the TrueType table checksum requires. When
        /// len is not a multiple of 4, the last word also takes the following bytes, for example
        /// bytes 4 to 7 for len 5. The loop stops early when a whole word would run past the
        /// buffer.
        /// </summary>
        public long calculateChecksum(int start, int len)
        {
            long sum = 0;
            for (int n = 0; n < len; n += 4)
            {
                if (start + n + 3 >= _data.Length)
                {
                    break;
                }

                long b0 = _data[start + n]; b0 <<= 24;
                long b1 = _data[start + n + 1]; b1 <<= 16;
                long b2 = _data[start + n + 2]; b2 <<= 8;
                long b3 = _data[start + n + 3];
                sum += (b0+b1+b2+b3);    
                // Folds the sum back to 32 bits after each word. For example, 0xFFFFFFFF + 2 gives
                // 0x100000001, which is masked to 1. A single word can never push the sum past 33
                // bits, so one mask per step is enough.
                if (sum > 0xffffffff)
                {
                    sum &= 0xffffffff;
                }
            }
            return sum;
        }

        /// <summary>
        /// The directory serialises itself through this instance, so the cursor and buffer must
        /// already be set up.
        /// </summary>
        public void writeHeaders()
        {
            m_tableDirectory.write(this);
        }

        // ---------------- end fixing subset :8-(

        public int getLocaTable_EndOfTable()
        {
            // Throws a null reference until readLoca has read its final entry.
            return m_locaTable.getEndOfTable();
        }

        /// <summary>
        /// Returns null when no name table has been read, or when the name read from it is empty.
        /// </summary>
        public String getFontName()
        {
            String fontName = null;
            if (m_nameTable == null)
            {
                return fontName;
            }
            if (!StringHelper.empty(m_nameTable.fontName))
            {
                fontName = m_nameTable.fontName;
            }
            return fontName;
        }


        public KerningTable getKerningTable()
        {
            return m_kerningTable;
        }

        public ibex4.fonts.truetype.tables.PostTable getPostTable()
        {
            return m_postTable;
        }


        /// <summary>
        /// Expects the cursor just past the format field. All four segment arrays and the glyph id
        /// array are read ahead, but glyph ids are later fetched from the buffer by address. The
        /// three map parameters are filled in place, and existing keys are overwritten.
        /// </summary>
        private void readFormat4CMAP(ExtendedMap<int, int> unicodeCodeToGlyphIndex,
            ExtendedMap<int, int> glyphIndexToUnicode,
            ExtendedMap<int, ExtendedList<int>> ansiCodesForUnicodeValue,
            int encodingID)
        {
            m_controlData = new ControlData();
            int length = readUnsignedShort();
            m_offset += 2;//      skip language
            int segCountX2 = readUnsignedShort();
            int searchRange = readUnsignedShort();
            int log2 = readUnsignedShort();
            int rangeShift = readUnsignedShort();

            int segCount = segCountX2 / 2;

            // The fixed part is 16 bytes (seven header fields plus the reserved pad) and the four
            // segment arrays take 8 bytes per segment. The rest is uint16 glyph ids: a 56-byte
            // subtable with 2 segments holds (56 - 16 - 16) / 2 = 12.
            int glyphIndexLength = (length - (16 + 8 * segCount)) / 2;
            int[] endCode = new int[segCount];
            int[] startCode = new int[segCount];
            int[] idDelta = new int[segCount];
            int[] idRangeOffset = new int[segCount];
            int[] glyphIndex = new int[glyphIndexLength];
            for (int i = 0; i < segCount; i++)
            {
                endCode[i] = readUnsignedShort();
            }
            m_offset += 2; // skip reserved 
            for (int i = 0; i < segCount; i++)
            {
                startCode[i] = readUnsignedShort();
            }
            for (int i = 0; i < segCount; i++)
            {
                // Deltas are read unsigned and applied modulo 65536, which gives the same result
                // as signed addition.
                idDelta[i] = readUnsignedShort();
            }
            // idRangeOffset values count from their own position in the file, so the absolute
            // start of that array is recorded here.
            int id_range_offset_absolute = m_offset;
            for (int i = 0; i < segCount; i++)
            {
                idRangeOffset[i] = readUnsignedShort();
            }
            for (int i = 0; i < glyphIndexLength; i++)
            {
                glyphIndex[i] = readUnsignedShort();
            }

            for (int i = 0; i < segCount; i++)
            {
                for (int j = startCode[i]; j <= endCode[i]; j++)
                {
                    // Code 0xFFFF ends the final segment and is not mapped.
                    if (j == 0xffff)
                    {
                        break;
                    }

                    if (j > m_controlData.lastChar)
                    {
                        m_controlData.lastChar = j;
                    }
                    if (m_controlData.firstChar == -1 || j < m_controlData.firstChar)
                    {
                        m_controlData.firstChar = j;
                    }
                    int index = 0;
                    if (idRangeOffset[i] != 0)
                    {
                        int index4 = startCode[i];
                        int index5 = j - index4;
                        // Address = position of idRangeOffset[i] + its value + 2 × (code −
                        // startCode). With the array at 500, i = 1, value 6 and code − startCode
                        // 3, the read is at 502 + 6 + 6 = 514. This moves the shared cursor, which
                        // is safe only because all arrays were read earlier.
                        int index2 = id_range_offset_absolute + 2 * i;
                        int index3 = idRangeOffset[i] + index5 * 2 + index2;
                        m_offset = index3;
                        int glyphIdArrayEntry = readUnsignedShort();
                        // A zero in the glyph id array means the code has no glyph, so the delta
                        // is not applied.
                        if (glyphIdArrayEntry == 0)
                        {
                            index = 0;
                        }
                        else
                        {
                            index = (glyphIdArrayEntry + idDelta[i]) % 65536;
                        }
                    }
                    else
                    {
                        // For example, code 0x41 with delta 0xFFE3 gives (65 + 65507) & 0xFFFF =
                        // 36.
                        index = (j + idDelta[i]) & 0xffff;
                    }
                    if (encodingID == 0)
                    {
                        /* To find Greek (and other alpha) characters in symbol fonts we pretend the
                         * font is in the symbol encoding. However we don't want the normal codes from
                         * the encoding, so we map the top byte in the unicode value down to nothing so
                         * that all symbols are mapped by the 0xf0 entries subtracted here.
                         If the result falls below 0xf000 we fall back to the 0x00NN code instead.
                         This is because a lot of fonts claim to be symbol fonts but then work when you specify a straight character code
                         for example symbol.ttf has unicode encodings f0nn, f7nn and f1nn as well as unicode 00nn for some characters
                        */
                        int idToUse = j - 0xf000;
                        // Only codes below 0xF000 go negative here. Both 0xF041 and 0x0041 land on
                        // key 0x41, and whichever is read later keeps it.
                        if (idToUse < 0)
                        {
                            idToUse = j;
                        }
                        unicodeCodeToGlyphIndex[idToUse] = index;
                    }
                    else
                    {
                        unicodeCodeToGlyphIndex[j] = index;
                    }

                    // Keyed by glyph, so when several codes share a glyph, the last code read
                    // wins.
                    glyphIndexToUnicode[index] = j;
                    updateListOfUnicodesForGlpyh(index, j);
                    Format4_UpdateAnsiCodesForUnicodeValue(ansiCodesForUnicodeValue, index, j);
                    m_widthsForCharacterCode[j] = m_metricsHorizontal[index].getWidth();
                    
                }
            }

        }
        private void readFormat0(
            ExtendedMap<object, object> unicodeCodeToGlyphNumber, ExtendedMap<object, object> glyphIndexToUnicode)
        {
            int length = readUnsignedShort();
            int language = readUnsignedShort();
        }
        /// <summary>
        /// Only Windows (platform 3) subtables are used: encodings 0 and 1 with format 4, and
        /// encoding 10 with format 4 or 12. Subtables are read in directory order into the same
        /// maps, so a later subtable overwrites earlier mappings for the same code. The returned
        /// CMap lists every encoding record, including those that were skipped.
        /// </summary>
        public CMap readCmap(ExtendedMap<int, int> unicodeCodeToGlyphNumber,
            ExtendedMap<int, int> glyphIndexToUnicode,
            ExtendedMap<int, ExtendedList<int>> ansiCodesForUnicodeValue)
        {
            CMap cmap = new CMap();
            m_offset = m_tableDirectory.getOffsetForTable("cmap");
            cmap.offset = m_offset;
            m_offset += 2;//      skip version number
            cmap.nTables = readUnsignedShort();
            cmap.encodings = new CMapEncoding[cmap.nTables];
            for (int i = 0; i < cmap.nTables; i++)
            {
                cmap.encodings[i] = new CMapEncoding();
                cmap.encodings[i].platformID = readUnsignedShort();
                cmap.encodings[i].encodingID = readUnsignedShort();
                cmap.encodings[i].relativeOffset = (int)readUnsignedLong();
                // Subtable offsets count from the start of the cmap table.
                cmap.encodings[i].absoluteOffset = cmap.encodings[i].relativeOffset + cmap.offset;
            }
            for (int i = 0; i < cmap.nTables; i++)
            {
                CMapEncoding cme = cmap.encodings[i];
                if (cme.platformID == 3)
                {
                    if (cme.encodingID == 0
                        || cme.encodingID == 1)
                    {
                        if (cme.encodingID == 0)
                        {
                            m_isSymbolFont = true;
                        }
                        else
                        {
                            m_isSymbolFont = false;
                        }
                        m_offset = cme.absoluteOffset;
                        int format = readUnsignedShort();
                        if (format == 4)
                        {
                            readFormat4CMAP(unicodeCodeToGlyphNumber, glyphIndexToUnicode, ansiCodesForUnicodeValue, cme.encodingID);
                        }

                    }
                    else if (cme.encodingID == 10)
                    {

                        m_offset = cme.absoluteOffset;
                        int format = readUnsignedShort();
                        if (format == 4)
                        {
                            readFormat4CMAP(unicodeCodeToGlyphNumber, glyphIndexToUnicode, ansiCodesForUnicodeValue, cme.encodingID);
                        }
                        else if (format == 12)
                        {
                            readFormat12CMAP(unicodeCodeToGlyphNumber, glyphIndexToUnicode, ansiCodesForUnicodeValue, cme.encodingID);
                        }
                    }
                }
            }
            return cmap;
        }

        public int getStrikeoutThickness()
        {
            return convertToPDFUnits(getOS2YStrikeoutSize());
        }

        public int getStrikeoutOffset()
        {
            return convertToPDFUnits(getOS2YStrikeoutPosition());
        }

        /// <summary>
        /// When no post table was read, fixed fallback values are returned without conversion.
        /// </summary>
        public int getUnderlineOffset()
        {
            if (m_postTable == null)
            {
                return -105;
            }
            return convertToPDFUnits(m_postTable.underlinePosition);
        }

        public int getUnderlineThickness()
        {
            if (m_postTable == null)
            {
                return 73;
            }
            return convertToPDFUnits(m_postTable.underlineThickness);
        }

        public int getSuperscriptOffset()
        {
            return convertToPDFUnits(getOS2YSuperscriptYOffset());
        }

        public int getSubscriptOffset()
        {
            return convertToPDFUnits(getOS2YSubscriptYOffset());
        }


        public int getOverlineOffset()
        {
            // simulate non existant overlineOffset as per pdflib
            // not there, so use a constant derived from metrics sourced 
            // from xpdf code for TimesNewRoman
            return 73;

        }

        /// <summary>
        /// Returns 0 before any cmap read. After a read, first and last are the extremes of the
        /// codes mapped, limited as described for m_controlData.
        /// </summary>
        public int getLastChar()
        {
            if (m_controlData != null)
            {
                return m_controlData.lastChar;
            }
            return 0;
        }

        public int getFirstChar()
        {
            if (m_controlData != null)
            {
                return m_controlData.firstChar;
            }
            return 0;
        }
        public int[] getAnsiWidths()
        {
            return m_ansiWidths;
        }

        /// <summary>
        /// Every slot starts at the .notdef width. Call this after readHmtx (otherwise every slot
        /// becomes 0) and before readCmap, which overwrites the slots it can map.
        /// </summary>
        public void initialiseAnsiWidths()
        {
            m_ansiWidths = new int[256];
            int noDefWidth = getWidthOfNoDefCharacter();
            for (int i = 0; i < m_ansiWidths.Length; i++)
            {
                m_ansiWidths[i] = noDefWidth;
            }
        }

        public ExtendedMap<int, int> getWidthsByCharacterCode()
        {
            return m_widthsForCharacterCode;
        }

        /// <summary>
        /// Unlike the format 4 reader, this one ignores encodingID and the ANSI map, so
        /// m_ansiWidths is not updated here.
        /// </summary>
        private void readFormat12CMAP(ExtendedMap<int, int> unicodeCodeToGlyphIndex,
            ExtendedMap<int, int> glyphIndexToUnicode,
          ExtendedMap<int, ExtendedList<int>> ansiCodesForUnicodeValue,
          int encodingID)
        {
            if (m_controlData == null)
            {
                m_controlData = new ControlData();
            }

            // readCmap has already consumed the format value, so this first read takes the
            // following 16-bit field. Length, language and the group count are 32-bit values.
            int format = readUnsignedShort();
            long length = readUnsignedLong();
            long language = readUnsignedLong();
            long numGroups = readUnsignedLong();
            for (long group = 0; group < numGroups; group++)
            {
                long startCharCode = readUnsignedLong();
                long endCharCode = readUnsignedLong();
                long startGlyphCode = readUnsignedLong();

                for (long j = startCharCode; j <= endCharCode; j++)
                {
                    if (j > m_controlData.lastChar)
                    {
                        m_controlData.lastChar = (int)j;
                    }
                    if (m_controlData.firstChar == -1 || j < m_controlData.firstChar)
                    {
                        m_controlData.firstChar = (int)j;
                    }
                    // Glyph ids increase with the code inside a group. A group 0x1F600 to 0x1F602
                    // starting at glyph 900 maps 0x1F601 to glyph 901.
                    long index = startGlyphCode + (j - startCharCode);
                    unicodeCodeToGlyphIndex[(int)j] = (int)index;

                    glyphIndexToUnicode[(int)index] = (int)j;
                    updateListOfUnicodesForGlpyh((int)index, (int)j);
                    m_widthsForCharacterCode[(int)j] = m_metricsHorizontal[(int)index].getWidth();
                }
            }
        }



        /// <summary>
        /// A collection header is the 4-byte tag, a 4-byte version, the font count, then one 32-bit
        /// absolute offset per font. It is always read from the start of the buffer.
        /// </summary>
        public void readTTCCollectionTable()
        {
            m_offset = 0;
            m_offset += 4;  /* TTC tag */
            m_offset += 4;  /* version */
            m_numFontsInCollection = readUnsignedLong();
            m_collectionOffsets = new long[(int)m_numFontsInCollection];
            /* Read the offsets to all the font definition tables. */
            for (int i = 0; i < m_numFontsInCollection; i++)
            {
                m_collectionOffsets[i] = readUnsignedLong();

            }
        }

        internal long GetCollectionSize()
        {
            return m_numFontsInCollection;
        }

        /// <summary>
        /// Indices are 1-based, so index 1 returns the first stored offset. 0 or a value past the
        /// count throws IbexException. readTTCCollectionTable must have run first.
        /// </summary>
        public long getCollectionOffset(int ttc_collection_index)
        {
            if (ttc_collection_index < 1 || ttc_collection_index > m_collectionOffsets.Length)
            {
                throw new IbexException("invalid ttc_collection_index reading TTC file");
            }

            return m_collectionOffsets[ttc_collection_index - 1];
        }

        /// <summary>
        /// Returns false when no head table was read; otherwise the answer comes from the head
        /// table.
        /// </summary>
        public bool getWindowsIsBold()
        {
            if (m_headTable == null)
            {
                return false;
            }
            return m_headTable.getWindowsIsBold();
        }

        public bool getWindowsIsItalic()
        {
            if (m_headTable == null)
            {
                return false;
            }
            return m_headTable.getWindowsIsItalic();
        }


        public bool getIsSymbolFont()
        {
            return m_isSymbolFont;
        }




        // ----------- TEMP GPOS STUFF...
        private BaseArray readBaseArray(int offset, int ClassCount)
        {
            // A BaseArray holds BaseCount records, each with ClassCount anchor offsets relative to
            // the BaseArray start. All offsets are read first because readAnchorTable moves the
            // cursor.
            m_offset = offset;
            BaseArray baseArray = new BaseArray();
            baseArray.BaseCount = readUnsignedShort();
            baseArray.BaseRecords = new BaseRecord[baseArray.BaseCount];
            for (int i = 0; i < baseArray.BaseCount; i++)
            {
                baseArray.BaseRecords[i] = new BaseRecord();
                baseArray.BaseRecords[i].AnchorTables = new AnchorTable[ClassCount];
                baseArray.BaseRecords[i].AnchorTableOffsets = new int[ClassCount];
                for (int j = 0; j < ClassCount; j++)
                {
                    baseArray.BaseRecords[i].AnchorTableOffsets[j] = readOffset();
                }
            }
            for (int i = 0; i < baseArray.BaseCount; i++)
            {
                for (int j = 0; j < ClassCount; j++)
                {
                    // an offset of 0 is no anchor: the base takes no mark of that class
                    if (baseArray.BaseRecords[i].AnchorTableOffsets[j] == 0)
                    {
                        // This gives every base a non-null anchor in each class slot, so code
                        // using the array can test for the marker instead of null.
                        baseArray.BaseRecords[i].AnchorTables[j] = new AnchorTable();
                        baseArray.BaseRecords[i].AnchorTables[j].YCoordinate = ibex4.interfaces.FontConstants.MARK_NOT_FOUND;
                        continue;
                    }
                    baseArray.BaseRecords[i].AnchorTables[j] = readAnchorTable(offset + baseArray.BaseRecords[i].AnchorTableOffsets[j]);
                }
            }
            return baseArray;
        }

        /// <summary>
        /// Formats 1, 2 and 3 all begin with x and y after the format word, so only those two are
        /// read and any extra fields are left alone. An unknown format is logged and the anchor
        /// keeps its default coordinates.
        /// </summary>
        private AnchorTable readAnchorTable(int offset)
        {
            m_offset = offset;
            AnchorTable anchorTable = new AnchorTable();
            anchorTable.AnchorFormat = readUnsignedShort();
            if (anchorTable.AnchorFormat == 1)
            {
                anchorTable.XCoordinate = readShort();
                anchorTable.YCoordinate = readShort();
            }
            else if (anchorTable.AnchorFormat == 2)
            {
                anchorTable.XCoordinate = readShort();
                anchorTable.YCoordinate = readShort();
            }
            else if (anchorTable.AnchorFormat == 3)
            {
                anchorTable.XCoordinate = readShort();
                anchorTable.YCoordinate = readShort();
            }
            else
            {
                Logger.getLogger().info("font reader did not handle mark array anchor format " + anchorTable.AnchorFormat);

            }
            return anchorTable;

        }

        /// <summary>
        /// Each mark record is a class followed by an anchor offset relative to the MarkArray
        /// start. Anchors are read in a second pass because readAnchorTable moves the cursor.
        /// </summary>
        private MarkArray readMarkArray(int offset)
        {
            m_offset = offset;
            MarkArray markArray = new MarkArray();
            markArray.MarkCount = readUnsignedShort();
            markArray.AnchorTableOffset = new int[markArray.MarkCount];
            markArray.Classs = new int[markArray.MarkCount];
            markArray.AnchorTables = new AnchorTable[markArray.MarkCount];
            for (int i = 0; i < markArray.MarkCount; i++)
            {
                markArray.Classs[i] = readUnsignedShort();
                markArray.AnchorTableOffset[i] = readOffset();
            }
            for (int i = 0; i < markArray.MarkCount; i++)
            {
                markArray.AnchorTables[i] = readAnchorTable(offset + markArray.AnchorTableOffset[i]);
            }
            return markArray;
        }

        /// <summary>
        /// Format 1 lists glyph ids and format 2 lists glyph ranges with their starting coverage
        /// index. Any other format is logged and gives null, which the type checks in
        /// readGPOSLookupTable then skip.
        /// </summary>
        private CoverageTable readCoverageTable(int offset)
        {
            m_offset = offset;
            int format = readUnsignedShort();
            if (format == 1)
            {
                CoverageTableFormat1 ctable1 = new CoverageTableFormat1();
                ctable1.GlyphCount = readUnsignedShort();
                ctable1.GlyphArray = new int[ctable1.GlyphCount];
                for (int i = 0; i < ctable1.GlyphCount; i++)
                {
                    ctable1.GlyphArray[i] = readUnsignedShort();
                }
                return ctable1;
            }
            else if (format == 2)
            {
                CoverageTableFormat2 ctable2 = new CoverageTableFormat2();
                ctable2.RangeCount = readUnsignedShort();
                ctable2.RangeRecords = new RangeRecord[ctable2.RangeCount];
                for (int i = 0; i < ctable2.RangeCount; i++)
                {
                    ctable2.RangeRecords[i] = new RangeRecord();
                    ctable2.RangeRecords[i].StartGlyphID = readUnsignedShort();
                    ctable2.RangeRecords[i].EndGlyphID = readUnsignedShort();
                    ctable2.RangeRecords[i].StartCoverageIndex = readUnsignedShort();
                }
                return ctable2;
            }
            else
            {
                Logger.getLogger().info("found unexpected CoverageTableFormat " + format);
                return null;
            }
        }

        /// <summary>
        /// Each subtable is read with the MarkToBase layout: format, mark coverage, base coverage,
        /// class count, mark array and base array offsets, all relative to the subtable start.
        /// Lookups are appended to m_GPOSTable in the order read. The cursor is left wherever the
        /// last nested read ended, so callers restore it.
        /// </summary>
        private void readGPOSLookupTable(int offset, int subtable_count, int[] subtable_offsets)
        {

            int nextOffset = m_offset;
            for (int subtableno = 0; subtableno < subtable_count; subtableno++)
            {
                int actualOffset = offset + subtable_offsets[subtableno];
                m_offset = actualOffset;
                Lookup lookup = new Lookup();

                lookup.PosFormat = readUnsignedShort();
                lookup.MarkCoverage = readOffset();
                lookup.BaseCoverage = readOffset();
                lookup.ClassCount = readUnsignedShort();
                lookup.MarkArrayOffset = readOffset();
                lookup.BaseArrayOffset = readOffset();

                lookup.MarkGlyphsCoverageTable = readCoverageTable(actualOffset + lookup.MarkCoverage);
                lookup.BaseGlyphsCoverageTable = readCoverageTable(actualOffset + lookup.BaseCoverage);
                lookup.MarkGlyphsArray = readMarkArray(actualOffset + lookup.MarkArrayOffset);
                lookup.BaseGlyphsArray = readBaseArray(actualOffset + lookup.BaseArrayOffset, lookup.ClassCount);

                // add the mark  ids for later processing
                if (lookup.MarkGlyphsCoverageTable is CoverageTableFormat1)
                {
                    CoverageTableFormat1 ct1 = (CoverageTableFormat1)lookup.MarkGlyphsCoverageTable;
                    for (int k = 0; k < ct1.GlyphCount; k++)
                    {
                        int glyph_id = ct1.GlyphArray[k];
                        m_GPOSTable.mark_ids[glyph_id] = glyph_id;
                    }
                }
                else if (lookup.MarkGlyphsCoverageTable is CoverageTableFormat2)
                {
                    CoverageTableFormat2 ct2 = (CoverageTableFormat2)lookup.MarkGlyphsCoverageTable;
                    for (int k = 0; k < ct2.RangeCount; k++)
                    {
                        RangeRecord rr = ct2.RangeRecords[k];
                        // Ranges are inclusive, so 0x300 to 0x302 records three glyphs.
                        for (int glyph_id = rr.StartGlyphID; glyph_id <= rr.EndGlyphID; glyph_id++)
                        {
                            m_GPOSTable.mark_ids[glyph_id] = glyph_id;
                        }
                    }
                }


                m_GPOSTable.lookups.push_back(lookup);
            }
        }

        /// <summary>
        /// The lookup list holds a count and offsets relative to the list start. Each lookup then
        /// gives type, flags, subtable count and subtable offsets relative to the lookup itself.
        /// Only type 4 (mark to base) and type 9 (extension) are followed; other lookups are read
        /// past but kept nowhere.
        /// </summary>
        private void readGPOSLookupListTable(int offset)
        {
            m_offset = offset;
            int lookup_count = readUnsignedShort();
            int[] lookup_offsets = new int[lookup_count];
            for (int j = 0; j < lookup_count; j++)
            {
                lookup_offsets[j] = readOffset();
            }
            int[] lookup_type = new int[lookup_count];
            int[] lookup_flags = new int[lookup_count];
            int[] subtable_count = new int[lookup_count];
            for (int i = 0; i < lookup_count; i++)
            {
                int actual_offset = offset + lookup_offsets[i];
                m_offset = actual_offset;
                lookup_type[i] = readUnsignedShort();
                lookup_flags[i] = readUnsignedShort();
                subtable_count[i] = readUnsignedShort();
                int[] subtable_offsets = new int[subtable_count[i]];
                for (int st = 0; st < subtable_count[i]; st++)
                {
                    subtable_offsets[st] = readOffset();
                }
                if (lookup_type[i] == 4)
                {
                    int here = m_offset;
                    readGPOSLookupTable(actual_offset, subtable_count[i], subtable_offsets);
                    m_offset = here;
                }
                else if (lookup_type[i] == 9)
                {

                    int here = m_offset;
                    for (int st = 0; st < subtable_count[i]; st++)
                    {
                        // An extension subtable holds format 1, the wrapped lookup type and a
                        // 32-bit offset counted from the extension subtable itself.
                        int ext_start = actual_offset + subtable_offsets[st];
                        m_offset = ext_start;
                        int posFormat = readUnsignedShort();
                        if (posFormat != 1)
                        {
                            Logger.getLogger().info("error reading lookup table 9 from font");
                            continue;
                        }
                        int extensionLookupType = readUnsignedShort();
                        long extensionOffset = readLong();
                        if (extensionLookupType == 4)
                        {
                            // A single zero subtable offset makes readGPOSLookupTable read exactly
                            // at ext_start + extensionOffset, for example 2000 + 40 = 2040.
                            int[] tmp = new int[1];
                            tmp[0] = 0;
                            readGPOSLookupTable((int)(ext_start + extensionOffset), 1, tmp);
                        }
                    }
                    m_offset = here;

                }
            }
        }

        /// <summary>
        /// Without a GPOS table the method returns early and m_GPOSTable keeps its earlier value,
        /// null if never set. Only the lookup list is parsed; its offset, like the script and
        /// feature list offsets, counts from the GPOS start.
        /// </summary>
        public void readGPOSTable()
        {
            int offset = -1;
            try
            {
                offset = m_tableDirectory.getOffsetForTable("GPOS");
                m_offset = offset;
            }
            catch (NoSuchTableException)
            {
                return;
            }
            m_GPOSTable = new GPOSTable();
            m_GPOSTable.MajorVersion = readShort();
            m_GPOSTable.MinorVersion = readShort();
            m_GPOSTable.ScriptList = readUnsignedShort();
            m_GPOSTable.FeatureList = readUnsignedShort();
            m_GPOSTable.LookupList = readUnsignedShort();
            // Version 1.1 adds a 32-bit FeatureVariations offset after the three list offsets.
            if (m_GPOSTable.MajorVersion == 1 && m_GPOSTable.MinorVersion == 1)
            {
                m_GPOSTable.FeatureVariations = readUnsignedLong();
            }
            readGPOSLookupListTable(offset + m_GPOSTable.LookupList);
        }


        //----------- END TEMP GPOS STUFF


        internal struct NameRecord
        {
            /// <summary>
            /// Field order matches the 12-byte record layout read in ReadNameTable.
            /// offsetToThisString counts from the start of string storage, not from the table
            /// start.
            /// </summary>
            public int platformID;
            public int encodingID;
            public int languageID;
            public int nameID;
            public int stringLength;
            public int offsetToThisString;
        }
    }
}
