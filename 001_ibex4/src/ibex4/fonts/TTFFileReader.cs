using System;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.fonts.truetype.tables;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.formattingobjects;
using ibex4.logging;

namespace ibex4.fonts
{
    /// <summary>
    /// The TT reader does its job in two stages. 
    /// 
    /// In the first stage it load the data from the TTF file on the disk into memory and interprets it in a general
    /// sense. This object will be caches for future use.
    /// 
    /// In the second stage it uses the previously loaded object to create a PDFFont object which conforms now to the
    /// PDF specific manner in which fonts are stored
    /// </summary>
    internal class TTFFileReader
    {
        public TTFFileReader()
        {
        }

        /**
         * This will load a true type file into memory.
         * @param rc The rendering context used when loading the font
         * @param file_name The name of the true type font to load
         * @param ttc_collection_index The index to the collection of fonts inside the file. 
         * If this is 0 then we are not dealing with a collection type and the we can just read 
         * the file. If the index is greater than 0 then we must load it from the index into the 
         * collection.
         * <br />
         * For example: You have 10 fonts in a collection and you want index 0. Index 0="Monty Python TrueType"
         * Index 1="Monty Python TrueType Italic". So by setting the index to 0 then
         * the "Monty Python TrueType" font is loaded. The value for ttc_collection_index would be
         * TTC_NOT_A_COLLECTION.
         * <br />
         * This is different from the ISO Format because in the ISO format where "Index". However we will call
         * non TTC files be zero, this keeps with the normal belief that zero means not part of a collection and
         * greater than one means part of a larger collection.
         *   
         * @throws IbexException If there is an error reading the file or the font's internal tables.
         */
        public void Load(RenderingContext rc, string file_name, int ttc_collection_index)
        {
            try
            {
                int offset = 0;
                // Offset 0 means the table directory is at the start of the file. In the other
                // branch the helper loads the file itself and returns the selected font's
                // directory offset.
                if (ttc_collection_index == TTC_NOT_A_COLLECTION)
                {
                    this.m_sourceFileInMemory = new TTFileInMemory();
                    this.m_sourceFileInMemory.Load(rc, file_name);
                }
                else
                {
                    offset = LoadSourceFileFromTTC(rc, file_name, ttc_collection_index);
                }

                // The table directory is read first because each later read finds its table
                // through it. For a collection, the offset points at the chosen font's own
                // directory.
                this.m_sourceFileInMemory.ReadTableDirectory(offset);
                this.m_sourceFileInMemory.readHead();
                this.m_sourceFileInMemory.readMaxp();
                this.m_sourceFileInMemory.readHhea();
                this.m_sourceFileInMemory.readGPOSTable();
                // hmtx is read with the horizontal header, so readHhea must come before this call.
                this.m_sourceFileInMemory.readHmtx(this.m_sourceFileInMemory.getHorizontalHeaderTable());

                // This builds m_ansiCodesForUnicodeValue, which is null until now and is needed by
                // readCmap below.
                initialiseAnsiTables();
                this.m_sourceFileInMemory.ReadOS2Table();
                // readLoca depends on the head and maxp tables, so it stays after readHead and
                // readMaxp.
                this.m_sourceFileInMemory.readLoca();
                try
                {
                    // A missing PCLT table is tolerated, and loading continues without it.
                    this.m_sourceFileInMemory.readPclt();
                }
                catch (NoSuchTableException)
                {
                }

                this.m_sourceFileInMemory.ReadNameTable();
                try
                {
                    if (this.m_sourceFileInMemory.tableExists("kern"))
                    {
                        this.m_sourceFileInMemory.readKerningTable();
                    }
                }
                catch (NoSuchTableException)
                {
                    // If we don't have a kern table we still want to be able to load the font
                }

                // readCmap fills the two glyph and Unicode maps that makeUnicodeFont later passes
                // to the CID font. It also reads m_ansiCodesForUnicodeValue, so
                // initialiseAnsiTables has to run before it.
                this.m_sourceFileInMemory.readCmap(_unicodeToGlyphIndex, _glyphIndexToUnicode, this.m_ansiCodesForUnicodeValue);
                this.m_sourceFileInMemory.readPostTable();
                this.m_sourceFileInMemory.setIsAdobeRoman(this.getIsAbobeRoman());
            }
            catch (Exception ex)
            {
                // Every failure, including a missing required table, reaches the caller as an
                // IbexException.
                throw new IbexException(ex);
            }
        }

        /**
         * This will load a true type file into memory. It will only load the 
         * name table and the OS/2 table, in order to discover the name and details of the font.
         * @param rc The rendering context used when loading the font.
         * @param file_name The name the true type font to load.
         * @param ttc_collection_index The index to the collection of fonts inside the file. 
         * If this is 0 then we are not dealing with a collection type and the we can just read 
         * the file. If the index is greater than 0 we must load it from the index into the collection.
         * 
         * For example: You have 10 fonts in a collection and you want index 0. Index 0="Monty Python TrueType"
         * Index 1="Monty Python TrueType Italic". So by setting the index to 0 then
         * the "Monty Python TrueType" font is loaded. The value for _ttc_collection_index would be
         * TTC_NOT_A_COLLECTION.
         * 
         * This is different from the ISO Format because in the ISO format where "Index". However we will call
         * non TTC files be zero, this keeps with the normal belief that zero means not part of a collection and
         * greater than one means part of a larger collection.
         *  
         * @return The font header, or null if the font could not be loaded.
         */
        public FontHeader LoadNameTableOnly(RenderingContext rc, string file_name, int ttc_collection_index)
        {
            try
            {
                int offset = 0;
                // Each load replaces m_sourceFileInMemory, so a reader only ever holds the font
                // loaded last.
                if (ttc_collection_index == TTC_NOT_A_COLLECTION)
                {
                    this.m_sourceFileInMemory = new TTFileInMemory();
                    this.m_sourceFileInMemory.Load(rc, file_name);
                }
                else
                {             
                    // move the offset of the run of all src tables
                    offset = LoadSourceFileFromTTC(rc, file_name, ttc_collection_index);
                }

                this.m_sourceFileInMemory.ReadTableDirectory(offset);

                FontHeader fh = new FontHeader();

                // Each table is read only if it is present. Header fields for an absent table keep
                // their default values.
                if (this.m_sourceFileInMemory.getTable("name") != null)
                {
                    this.m_sourceFileInMemory.ReadNameTable();
                    NameTable name = this.m_sourceFileInMemory.GetNameTable();
                    if (name != null)
                    {
                        fh.fontName = name.fontName;
                        fh.fullName = name.fullName;
                        fh.style = name.style;
                        fh.additionalFontNames = name.additionalFontNames;
                    }
                }

                if (this.m_sourceFileInMemory.getTable("OS/2") != null)
                {
                    OS2Table os2 = this.m_sourceFileInMemory.ReadOS2Table();
                    if (os2 != null)
                    {
                        fh.weightClass = os2.usWeightClass;
                        fh.selection = os2.selection;
                    }
                }
                return fh;
            }
            catch (Exception ex)
            {
                // This variant logs the problem and returns null instead of throwing, so callers
                // must check for null.
                Logger.getLogger().info("problem loading font from \"" + file_name + "\" " + ex.Message);
                return null;
            }
        }

        /**
         * This will load a true type font from a byte array into memory.
         * 
         * @param rc The rendering context used when loading the font.
         * @param font_data the font data 
         * 
         *  @param ttc_collection_index The index to the collection of fonts inside the file. 
         * If this is 0 then we are not dealing with a collection type and the we can just read 
         * the file. If the index is greater than 0 then we must load it from the index into the 
         * collection.
         * 
         * For example: You have 10 fonts in a collection and you want index 0. Index 0="Monty Python TrueType"
         * Index 1="Monty Python TrueType Italic". So by setting the index to 0 then
         * the "Monty Python TrueType" font is loaded. The value for ttc_collection_index would be
         * TTC_NOT_A_COLLECTION.
         * 
         * This is different from the ISO Format because in the ISO format where "Index". However we will call
         * non TTC files be zero, this keeps with the normal belief that zero means not part of a collection and
         * greater than one means part of a larger collection.
         *  
         * @throws IbexException If there is an error reading the data or the font's 
         * internal table's structures.
         *
         */
        public void load(RenderingContext rc, byte[] font_data, int ttc_collection_index)
        {
            try
            {
                int offset = 0;
                if (ttc_collection_index == TTC_NOT_A_COLLECTION)
                {
                    this.m_sourceFileInMemory = new TTFileInMemory();
                    this.m_sourceFileInMemory.load(rc, font_data);
                }
                else
                {
                    // move the offset of the run of all src tables
                    offset = loadSourceFileFromTTC(rc, font_data, ttc_collection_index);
                }

                this.m_sourceFileInMemory.ReadTableDirectory(offset);
                this.m_sourceFileInMemory.readHead();
                this.m_sourceFileInMemory.readMaxp();
                this.m_sourceFileInMemory.readHhea();
                this.m_sourceFileInMemory.readHmtx(this.m_sourceFileInMemory.getHorizontalHeaderTable());

                // make sure readLoca is AFTER these two readers because it makes use of headTable and maxp tables
                // to find out how to read the glyf part of the file           
                initialiseAnsiTables();
                this.m_sourceFileInMemory.ReadOS2Table();
                this.m_sourceFileInMemory.readLoca();
                try
                {
                    this.m_sourceFileInMemory.readPclt();
                }
                catch (NoSuchTableException)
                {
                }

                this.m_sourceFileInMemory.ReadNameTable();
                try
                {
                    if (this.m_sourceFileInMemory.tableExists("kern"))
                    {
                        this.m_sourceFileInMemory.readKerningTable();
                    }
                }
                catch (NoSuchTableException)
                {
                    // If we don't have a kern table we still want to be able to load the font
                }

                this.m_sourceFileInMemory.readCmap(_unicodeToGlyphIndex, _glyphIndexToUnicode, this.m_ansiCodesForUnicodeValue);
                this.m_sourceFileInMemory.readPostTable();
                this.m_sourceFileInMemory.setIsAdobeRoman(this.getIsAbobeRoman());
            }
            catch (Exception ex)
            {
                throw new IbexException(ex);
            }
        }

        /// <summary>
        /// This loads the whole collection file and reads its TTC header, then returns the byte
        /// offset of the requested font's table directory as an int.
        /// </summary>
        private int  LoadSourceFileFromTTC(RenderingContext rc, string file_name, int ttc_collection_index)
        {
            this.m_sourceFileInMemory = new TTFileInMemory();
            this.m_sourceFileInMemory.Load(rc, file_name);
            this.m_sourceFileInMemory.readTTCCollectionTable();

            // get the right offset
            int offset = (int)this.m_sourceFileInMemory.getCollectionOffset(ttc_collection_index);
            return offset;
        }

        private int loadSourceFileFromTTC(RenderingContext rc, byte[] font_data, int ttc_collection_index)
        {
            this.m_sourceFileInMemory = new TTFileInMemory();
            this.m_sourceFileInMemory.load(rc, font_data);
            this.m_sourceFileInMemory.readTTCCollectionTable();

            // get the right offset
            int offset = (int)this.m_sourceFileInMemory.getCollectionOffset(ttc_collection_index);
            return offset;
        }


        /// <summary>
        /// ANSI codes below 32 are skipped. Several ANSI codes can share one Unicode value, so each
        /// key holds a list; if codes 150 and 151 mapped to the same value, its list would be [150,
        /// 151]. The map is rebuilt on every call.
        /// </summary>
        private void initialiseAnsiTables()
        {
            this.m_sourceFileInMemory.initialiseAnsiWidths();

            this.m_ansiCodesForUnicodeValue = new ExtendedMap<int, ExtendedList<int>>();

            for (int i = 32; i < WinAnsiEncoding.size(); i++)
            {
                int uni_code = WinAnsiEncoding.getUnicodeForAnsi(i);

                ExtendedList<int> ansi_codes = this.m_ansiCodesForUnicodeValue.get(uni_code);
                if (ansi_codes == null)
                {
                    ansi_codes = new ExtendedList<int>();
                    this.m_ansiCodesForUnicodeValue.Add(uni_code, ansi_codes);
                }

                ansi_codes.push_back(i);
            }
        }

        /// <summary>
        /// If there is no head table, the value is returned in raw font units.
        /// </summary>
        private int toPDFUnits(int n)
        {
            HeadTable table = this.m_sourceFileInMemory.getHeadTable();

            // go to pdf units
            if (table != null)
            {
                return table.convertTTFToPDF(n);
            }
            return n;
        }


        /// <summary>
        /// This returns true only when every named WinAnsi code from 1 to 255 is in the Adobe
        /// standard Latin set. Null and "notdef" names are ignored. The result depends only on the
        /// static encoding tables, not on the loaded font.
        /// </summary>
        private bool getIsAbobeRoman()
        {

            bool adobe_roman = true;

            for (int i = 1; i < 256; i++)
            {
                string s = WinAnsiEncoding.getUnicodeNameForAnsi(i);

                // handle missing values
                if (s == null || s.Equals("notdef"))
                {
                    continue;
                }

                if (!AdobeStandardLatinCharacterSet.contains(s))
                {
                    adobe_roman = false;
                }
            }

            return adobe_roman;
        }

        /// <summary>
        /// An out-of-range glyph gives an empty list. Otherwise the list holds every ANSI code of
        /// every Unicode value mapped to the glyph, boxed as objects.
        /// </summary>
        private ExtendedList<Object> getAnsiCodesForGlyph(int glyph)
        {
            GlyphMetric[] metrics = this.m_sourceFileInMemory.getMetrics();
            ExtendedList<Object> result = new ExtendedList<Object>();
            if (glyph >= 0 && glyph < metrics.Length)
            {
                for (int i = 0; i < metrics[glyph].m_unicodeCodes.Count; i++)
                {
                    int unicode_value = metrics[glyph].m_unicodeCodes.getAt(i);
                    // check if we have a value.
                    if (this.m_ansiCodesForUnicodeValue.ContainsKey(unicode_value))
                    {
                        ExtendedList<int> ansi = this.m_ansiCodesForUnicodeValue[unicode_value];
                        if (ansi != null)
                        {
                            foreach (int j in ansi)
                            {
                                System.Object obj_var = j;
                                result.Add(obj_var);

                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Pairs are read as triples of left glyph, right glyph and adjustment, so pair 2 uses
        /// data[6], data[7] and data[8].
        /// </summary>
        private void calculateAnsiKerning(LogicalCompositeFont font)
        {
            KerningTable table = this.m_sourceFileInMemory.getKerningTable();

            // if there is no table there is nothing to do
            if (table == null)
            {
                return;
            }

            for (int i = 0; i < table.subTables.Length; i++)
            {
                KerningSubTable sub_table = table.subTables[i];

                for (int j = 0; j < sub_table.nPairs; j++)
                {
                    int left_index = sub_table.data[j * 3];
                    int right_index = sub_table.data[j * 3 + 1];
                    int offset = sub_table.data[j * 3 + 2];

                    // Pairs involving glyph 0, and pairs with no adjustment, add nothing.
                    if (left_index == 0 || right_index == 0 || offset == 0)
                    {
                        continue;
                    }

                    // we will do this for a collection of matches
                    ExtendedList<object> left_matches = this.getAnsiCodesForGlyph(left_index);
                    ExtendedList<object> right_matches = this.getAnsiCodesForGlyph(right_index);

                    // Every ANSI code of the left glyph is paired with every ANSI code of the
                    // right glyph. Two left codes and three right codes give six setKerningX
                    // calls, all with the same converted offset.
                    for (int k = 0; k < left_matches.Count; k++)
                    {
                        for (int n = 0; n < right_matches.Count; n++)
                        {
                            int left_char = IntHelper.intFromObject(left_matches[k]);
                            int right_char = IntHelper.intFromObject(right_matches[n]);
                            font.setKerningX((char)left_char, (char)right_char, this.toPDFUnits(offset));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A Load call must come first, because everything here reads m_sourceFileInMemory and the
        /// maps filled by readCmap.
        /// </summary>
        public LogicalCompositeFont makeUnicodeFont(RenderingContext rc)
        {
            LogicalCompositeFont result = new LogicalCompositeFont();
            result.setTTFFile(this.m_sourceFileInMemory);

            string s = this.m_sourceFileInMemory.getFontName();
            if (s == null)
            {
                // A font with no name gets the current millisecond, from 0 to 999, as its base
                // font name.
                s = Convert.ToString(System.DateTime.Now.Millisecond);
            }

            // set the base font
            LogicalCIDFontType2 cid_font = (LogicalCIDFontType2)result.getDescendant();
            cid_font.setBaseFont(rc, s);

            cid_font.setUnicodeToGlyphIndexes(this._unicodeToGlyphIndex, this._glyphIndexToUnicode);

            // set the metrics
            cid_font.setGlyphMetrics(this.m_sourceFileInMemory.getMetrics());

            // Ascender and descender are converted from font units to PDF units.
            result.setAscender(this.toPDFUnits(this.m_sourceFileInMemory.getHHEA_Ascender()));
            result.setDescender(this.toPDFUnits(this.m_sourceFileInMemory.getHHEA_Descender()));

            this.calculateAnsiKerning(result);

            return result;
        }

        private TTFileInMemory m_sourceFileInMemory;

        /// <summary>
        /// Keys are Unicode values, and each list holds the ANSI codes that map to that value.
        /// </summary>
        private ExtendedMap<int, ExtendedList<int>> m_ansiCodesForUnicodeValue = null; // this maps a glyph to an ansi value

        /// <summary>
        /// Filled by readCmap together with the reverse map below.
        /// </summary>
        private ExtendedMap<int, int> _glyphIndexToUnicode = new ExtendedMap<int, int>();

        private ExtendedMap<int, int> _unicodeToGlyphIndex = new ExtendedMap<int, int>();

        private const int MACSTYLE_BOLD = 1;
        private const int MACSTYLE_ITALIC = 2;
        // Collection status
        public const int TTC_NOT_A_COLLECTION = 0;
        /* The ttc collection index.
         * If this is 0 then we are not dealing with a ttc type and the we can just read 
         * the file. If the index is grater than 0 then we must load it from the index into the 
         * collection.
         * 
         * For example: You have 10 fonts in a collection and you want index 0. Index 0="Monty Python TrueType"
         * Index 1="Monty Python TrueType Italic". So by setting the index to 0 then
         * the "Monty Python TrueType" font is loaded. The value for ttc_collection_index would be
         * TTC_NOT_A_COLLECTION.
         * 
         * This is different from the ISO Format because in the ISO format where "Index". However we will call
         * non TTC files be zero, this keeps with the normal belief that zero means not part of a collection and
         * greater than one means part of a larger collection.
         */
    }
}
