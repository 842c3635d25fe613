/*
 * Holds a Type1 font loaded from a PFB outline file and a PFM metrics file. load records both file
 * names and parses the PFM header, then the PFB. Afterwards the getters forward metrics, widths,
 * kerning and code-point translation to the PFM data, and font bytes and segment lengths to the
 * PFB data. The Adobe-Roman flag is set separately and starts false, which makes the Type1 creator
 * mark the font symbolic.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.exceptions;
using ibex4.fonts.truetype.tables;
using ibex4.logging;
using ibex4.renderer;
using System;
namespace ibex4.fonts
{
    class Type1FileInMemory
    {
        private string _file_name_pfb;
        private string _file_name_pfm;
        private Type1PFBFile _pfb_file = new Type1PFBFile();
        private Type1PFMFile _pfm_file = new Type1PFMFile();
        public const int GLYPHS_IN_MAC_STANDARD_ORDER = 257;
        /// <summary>
        /// load never sets this flag; callers choose it.
        /// </summary>
        public void setIsAdobeRoman(bool b)
        {
            _isAdobeRoman = b;
        }
        public bool getIsAdobeRoman()
        {
            return _isAdobeRoman;
        }
        public string getFileName()
        {
            return _file_name_pfb;
        }
        public void load(RenderingContext rc,
                         string file_name_pfb, string file_name_pfm)
        {
            // Names are recorded before parsing, so getFileName returns the PFB name even if load
            // then throws.
            _file_name_pfb = file_name_pfb;
            _file_name_pfm = file_name_pfm;

            // The PFM is parsed before the PFB, so a PFM failure leaves the PFB unparsed. Any
            // exception is logged as a warning and rethrown wrapped in IbexException.
            try
            {
                _pfm_file.load(rc, _file_name_pfm).parseHeader();
                _pfb_file.load(rc, _file_name_pfb).parse();
            }
            catch (Exception e)
            {
                Logger.getLogger().warning(e);
                throw new IbexException(e);
            }
        }
        private bool _isAdobeRoman = false;
        public string getFontName()
        {
            return _pfm_file.getFontName();
        }

        public int getWidthOf(int ch, float font_size)
        {
            // Without PFM data every character is the font size times 1000 wide; for example, size
            // 12 gives 12000.
            if (_pfm_file == null)
                return (int)(font_size * 1000);
            else
                return _pfm_file.getWidthOf(ch, font_size);

        }
        public bool getSupportsCodePoint(int code_point)
        {
            if (_pfm_file == null)
                return false;
            else
                return _pfm_file.getSupportsCodePoint(code_point);
        }
        public int getSubscriptOffset()
        {
            return _pfm_file.getSubscriptOffset();
        }
        public int getSuperscriptOffset()
        {
            return _pfm_file.getSuperscriptOffset();
        }
        public int getStrikeoutOffset()
        {
            return _pfm_file.getStrikeoutOffset();
        }
        public int getStrikeoutThickness()
        {
            return _pfm_file.getStrikeoutThickness();
        }
        public int getAscender()
        {
            return _pfm_file.getAscender();
        }
        /// <summary>
        /// Returns the PFM descender negated; the Type1 creator negates it again.
        /// </summary>
        public int getDescender()
        {
            return -_pfm_file.getDescender();
        }
        public int getCapHeight()
        {
            return _pfm_file.getCapHeight();
        }
        public float getItalicAngle()
        {
            return _pfm_file.getItalicAngle();
        }
        public int getMinWidth()
        {
            return _pfm_file.getMinWidth();
        }
        public int getMaxWidth()
        {
            return _pfm_file.getMaxWidth();
        }
        public int[] getWidths()
        {
            return _pfm_file.getWidths();
        }
        public int getFirstChar()
        {
            return _pfm_file.getFirstChar();
        }
        public int getLastChar()
        {
            return _pfm_file.getLastChar();
        }
        public int getWidthOfNoDefCharacter()
        {
            return _pfm_file.getWidthOfNoDefCharacter();
        }
        /// <summary>
        /// Font bytes come from the PFB file, while every metric getter reads the PFM file.
        /// </summary>
        public byte[] getFontData()
        {
            return _pfb_file.getFontData();
        }
        /// <summary>
        /// Length1 to Length3 values, read from the parsed PFB file.
        /// </summary>
        public int getLength1()
        {
            return _pfb_file.getLength1();
        }
        public int getLength2()
        {
            return _pfb_file.getLength2();
        }
        public int getLength3()
        {
            return _pfb_file.getLength3();
        }
        public int getUnderlineThickness()
        {
            return _pfm_file.getUnderlineThickness();
        }
        public int getUnderlineOffset()
        {
            return _pfm_file.getUnderlineOffset();
        }
        public int getOverlineOffset()
        {
            return _pfm_file.getOverlineOffset();
        }
        /// <summary>
        /// Without PFM data, character pairs get no kerning (0) and code points translate to
        /// themselves.
        /// </summary>
        public int getKerningX(int c1, int c2)
        {
            if (_pfm_file == null)
                return 0;
            else
                return _pfm_file.getKerningX(c1, c2);
        }

        public int translate(int code_point)
        {
            if (_pfm_file == null)
                return code_point;
            else
                return _pfm_file.translate(code_point);
        }
    }
}
