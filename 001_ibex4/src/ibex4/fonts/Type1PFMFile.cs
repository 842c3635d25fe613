/*
 * Reads a Windows PFM metrics file for a Type 1 font and answers the metric queries a renderer
 * needs: ascender, descender, cap height, slant, underline and strikeout values, per-character
 * widths and pair kerning. load only fills the inherited byte buffer, so parseHeader must be
 * called afterwards; until then every getter returns its zero or null default. parseHeader walks
 * the fixed header from byte 0 and skips unused fields by advancing m_offset. It then follows
 * absolute offsets to the extended metrics, the width table and the kerning table. translate turns
 * a code point into a glyph index, using the code page chosen by the header's character set byte.
 */
using ibex4.exceptions;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.fonts;

class Type1PFMFile : LowLevelFile
{
    /// <summary>
    /// Character set values as stored in the header byte read into _dfCharSet; translate switches
    /// on them to pick a code page.
    /// </summary>
    private const int ANSI = 0;
    private const int DEFAULT = 1;
    private const int SYMBOL = 2;
    private const int HEBREW = 177;
    private const int ARABIC = 178;
    private const int GREEK = 161;
    private const int TURKISH = 162;
    private const int VIETNAMESE = 163;
    private const int THAI = 222;
    private const int EASTEUROPE = 238;
    private const int RUSSIAN = 204;
    private const int BALTIC = 186;

    /// <summary>
    /// Absolute file offset of the kerning pairs; zero means there are none and loadKerningTable is
    /// not called.
    /// </summary>
    private int _dfPairKernTableOffset = 0;
    private int _dfCharSet = 0;  //one of CODERPAGE constants
    private int _etmKernPairs = 0;
    /// <summary>
    /// Flat 65536-entry table indexed by (first &lt;&lt; 8) + second code, so each pair of codes 1
    /// to 255 has its own slot; null when no kerning was loaded.
    /// </summary>
    private short[]? _kerningData = null;
    private int _dfMaxWidth = 0;
    private int _etmSlant = 0;
    private int _etmCapHeight = 0;
    private int _firstChar = 0;
    private int _lastChar = 0;
    private int _ascender = 0;
    private int _etmLowerCaseDescent = 0;
    private string _font_name;
    /// <summary>
    /// One width per code from _firstChar to _lastChar inclusive, with index 0 holding _firstChar;
    /// null if the header gave no extent table offset.
    /// </summary>
    private int[]? _extentTable;
    private int _etmOverlineOffset = 0;
    private int _etmStrikeOutOffset = 0;
    private int _etmStrikeOutWidth = 0;
    private int _etmSubScript = 0;
    private int _etmSuperScript=0;
    private int _etmUnderlineOffset = 0;
    private int _etmUnderlineWidth = 0;

    /// <summary>
    /// Returns the same instance so the call can be chained into parseHeader, which this method
    /// does not run itself.
    /// </summary>
    public Type1PFMFile load(RenderingContext rc, string file_name)
    {
        this.loadData(rc, file_name);
        return this;
    }
    public int getStrikeoutOffset() 
    {
        return this._etmStrikeOutOffset;
    }

    public int getStrikeoutThickness() 
    {
        return this._etmStrikeOutWidth;
    }

    public int getSubscriptOffset() 
    {
        return this._etmSubScript;
    }

    public int getSuperscriptOffset()
    {
        return this._etmSuperScript;
    }

    public string getFontName()
    {
        return this._font_name;
    }

    public void parseHeader()
    {
        // Fields are read in file order from the start of the buffer, so each skip below must
        // match the byte size of the field it passes over; dropping or resizing one shifts every
        // later read.
        this.m_offset = 0;
        int version = this.readType1WORD();
        int dfSize = this.readType1DWORD();
        this.m_offset = this.m_offset + 0x3c;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this._ascender = this.readType1WORD();
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        byte bottomFlag = this.readByte();
        this.m_offset = this.m_offset + 1;
        this.m_offset = this.m_offset + 1;
        this.m_offset = this.m_offset + 2;
        this._dfCharSet = this.readByte();
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 1;
        this.m_offset = this.m_offset + 2;
        this._dfMaxWidth = this.readType1WORD();
        this._firstChar = this.readUnsignedByte();
        this._lastChar = this.readUnsignedByte();
        this.m_offset = this.m_offset + 1;
        this.m_offset = this.m_offset + 1;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 4;
        int dfFace = this.readType1DWORD();
        // dfFace is an absolute offset to the zero-terminated face name, so the read position is
        // saved, moved there, and restored before the next header field is read.
        int current_offset = this.m_offset;
        this.m_offset = dfFace;
        this._font_name = this.readZeroTerminatedString();
        this.m_offset = current_offset;
        this.m_offset = this.m_offset + 4;
        this.m_offset = this.m_offset + 4;
        int extDataSize = this.readType1WORD();
        int extMetrics = this.readType1DWORD();
        int extentTable = this.readType1DWORD();
        this.m_offset = this.m_offset + 4;
        this._dfPairKernTableOffset = this.readType1DWORD();
        int dfDriver = this.readType1DWORD();
        int dfDevice = this.readType1DWORD();
        // loadExtMetrics must run before the kerning check because it sets _etmKernPairs;
        // loadExtentTable depends on _firstChar and _lastChar read above.
        this.loadExtMetrics(extMetrics);
        this.loadExtentTable(extentTable);
        if (this._dfPairKernTableOffset != 0 && this._etmKernPairs > 0)
        {
            this.loadKerningTable();
        }
    }

    private void loadKerningTable()
    {
        this.m_offset = this._dfPairKernTableOffset;
        // Allocated at full size whatever the pair count, so lookups need only a bounds check.
        this._kerningData = new short[65536];
        int allElements = this.readType1SHORT();
        for (int i = 0; i < this._etmKernPairs; i++)
        {
            int firstElement = this.readUnsignedByte();
            int secondElement = this.readUnsignedByte();
            int offset = this.readType1SHORT();
            // Pairs where either code is 0 are not stored. Example: first 65 and second 86 land at
            // index 65 * 256 + 86 = 16726.
            if (firstElement > 0 && firstElement < 256 &&
                secondElement > 0 && secondElement < 256)
            {
                this._kerningData[(firstElement << 8) + secondElement] = (short)offset;
            }
        }
    }

    private void loadExtMetrics(int offset)
    {
        // A zero offset means there are no extended metrics, leaving every _etm field at 0,
        // including the kerning pair count that gates loadKerningTable.
        if (offset == 0)
        {
            return;
        }
        this.m_offset = offset;
        short size = this.readType1SHORT();
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this._etmCapHeight = this.readType1SHORT();
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this._etmLowerCaseDescent = this.readType1SHORT();
        this._etmSlant = this.readType1SHORT();
        this._etmSuperScript = this.readType1SHORT();
        this._etmSubScript = this.readType1SHORT();
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this._etmUnderlineOffset = this.readType1SHORT();
        this._etmUnderlineWidth = this.readType1SHORT();
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this.m_offset = this.m_offset + 2;
        this._etmStrikeOutOffset = this.readType1SHORT();
        this._etmStrikeOutWidth = this.readType1SHORT();
        // Number of kerning records that loadKerningTable reads from _dfPairKernTableOffset.
        this._etmKernPairs = this.readType1WORD();
        this.m_offset = this.m_offset + 2;
    }

    private void loadExtentTable(int offset)
    {
        if (offset == 0)
        {
            return;
        }
        this.m_offset = offset;
        // Example: _firstChar 32 and _lastChar 255 give 224 entries, read as consecutive shorts.
        int extentTableSize = this._lastChar - this._firstChar + 1;
        this._extentTable = new int[extentTableSize];
        for (int i = 0; i < extentTableSize; i++)
        {
            this._extentTable[i] = this.readType1SHORT();
        }
    }

    public int getWidthOf(int code_point, float font_size)
    {
        if (this._extentTable == null)
        {
            return 0;
        }
        // The width is looked up relative to _firstChar, scaled by font_size, then truncated
        // toward zero. Example: code point 65 with _firstChar 32 reads entry 33, and a stored 722
        // at size 0.012 gives 8 (8.664 truncated); codes outside the table give 0.
        int i = code_point - this._firstChar;
        if (i >= 0 && i < this._extentTable.Length)
        {
            return (int)(this._extentTable[i] * font_size);
        }
        return 0;
    }

    public bool getSupportsCodePoint(int code_point)
    {
        if (this._extentTable == null)
        {
            return false;
        }
        // A code point counts as supported purely by falling inside the extent table range,
        // whatever width is stored for it.
        int i = code_point - this._firstChar;
        if (i >= 0 && i < this._extentTable.Length)
        {
            return true;
        }
        return false;
    }

    public int getAscender()
    {
        return this._ascender;
    }

    public int getDescender()
    {
        return this._etmLowerCaseDescent;
    }

    public int getCapHeight()
    {
        return this._etmCapHeight;
    }

    public float getItalicAngle()
    {
        // The stored slant is divided by ten, so a value of -120 yields -12.0.
        return this._etmSlant / 10.0f;
    }

    public int getMinWidth()
    {
        return 1;
    }

    public int getMaxWidth()
    {
        return this._dfMaxWidth;
    }

    public int[]? getWidths()
    {
        return this._extentTable;
    }

    public int getFirstChar()
    {
        return this._firstChar;
    }

    public int getLastChar()
    {
        return this._lastChar;
    }

    public int getWidthOfNoDefCharacter()
    {
        // Uses the first table entry, which is the width of _firstChar.
        if (this._extentTable != null && this._extentTable.Length > 0)
        {
            return this._extentTable[0];
        }
        return 0;
    }

    public int getUnderlineThickness()
    {
        return this._etmUnderlineWidth;
    }

    public int getUnderlineOffset()
    {
        // The sign is flipped from the stored value, so a stored 100 is returned as -100.
        return -this._etmUnderlineOffset;
    }

    public int getOverlineOffset()
    {
        return this._etmOverlineOffset;
    }

    public int getKerningX(int c1, int c2)
    {
        if (this._kerningData != null)
        {
            // Uses the same packing as loadKerningTable; the bounds check returns 0 for a negative
            // index or a first code of 256 or more instead of reading outside the table.
            int index = (c1 << 8) + c2;
            if (index >= 0 && index < this._kerningData.Length)
            {
                return this._kerningData[index];
            }
        }
        return 0;
    }

    public int translate(int code_point)
    {
        // ANSI and DEFAULT share code page 1252; any unlisted value is logged as severe and mapped
        // through code page 1250.
        switch (this._dfCharSet)
        {
            case ANSI:
            case DEFAULT:
                return CodePage1252.getGlyphIndex(code_point);
            case SYMBOL:
                return CodePage42.getGlyphIndex(code_point);
            case HEBREW:
                return CodePage1255.getGlyphIndex(code_point);
            case ARABIC:
                return CodePage1256.getGlyphIndex(code_point);
            case GREEK:
                return CodePage1253.getGlyphIndex(code_point);
            case TURKISH:
                return CodePage1254.getGlyphIndex(code_point);
            case VIETNAMESE:
                return CodePage1258.getGlyphIndex(code_point);
            case THAI:
                return CodePage874.getGlyphIndex(code_point);
            case EASTEUROPE:
                return CodePage1250.getGlyphIndex(code_point);
            case RUSSIAN:
                return CodePage1251.getGlyphIndex(code_point);
            case BALTIC:
                return CodePage1257.getGlyphIndex(code_point);
        }
        Logger.getLogger().severe("no code table found for character set " + this._dfCharSet.ToString());
        return CodePage1250.getGlyphIndex(code_point);
    }

}
