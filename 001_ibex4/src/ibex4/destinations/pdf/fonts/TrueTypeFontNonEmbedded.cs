/*
 * A simple, non-embedded PDF TrueType font. At render time it builds its Widths array from the
 * source TrueType file's per-character widths and numbers itself, the widths object and its
 * descriptor. It returns all three for writing. setTTFFile must run before render, since render
 * reads the first and last character codes from that file.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.collections;
using ibex4.fonts.generated;
using ibex4.fonts.truetype.tables;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.renderer;
namespace ibex4.destinations.pdf.fonts
{
    class TrueTypeFontNonEmbedded : TrueTypeFont
    {


        public TrueTypeFontNonEmbedded(RenderingContext rc, LogicalFont logical)
         : base(logical)
        {
            // The FontDescriptor reference is added at construction, before render assigns the
            // descriptor its object number.
            addEntry(Names.FONTDESCRIPTOR, new IndirectReference(getDescriptor()));
        }
        public static int MAX_WIDTHS = 255;

        private TTFileInMemory _source_ttf_font;
        private GlyphMetric[] _metrics;
        private PrimitiveArrayOfInts _widths;
        private PrimitiveWrapper _widths_wrapper;
        public override ExtendedList<object> render(RenderingContext rc)
        {
            ExtendedList<object> objects = new ExtendedList<object>();

            // An object number that is already assigned is kept; only an unnumbered font takes the
            // next number from the context.
            if (getNumber() == 0)
                setNumber(rc.getNext());

            
           

            int start = _source_ttf_font.getFirstChar();
            int end = _source_ttf_font.getLastChar();

            // Widths span the first to the last character code inclusive, and codes without an
            // entry keep 100. For example, first 32 and last 126 give 95 slots, with code 65 at
            // index 33.
            int num_widths = (end - start + 1);
            ExtendedMap<int, int> widths = _source_ttf_font.getWidthsByCharacterCode();
            int[] wds = new int[num_widths];
            for (int i = 0; i < wds.Length; i++)
            {
                wds[i] = 100;
            }
            if (widths != null)
            {
                for (int i = start; i <= end; i++)
                {
                    if (widths.ContainsKey(i))
                    {
                        int width = widths.get(i);
                        wds[i - start] = toPDFUnits(width);
                    }
                }
            }

            _widths = new PrimitiveArrayOfInts(wds);
            _widths_wrapper = new PrimitiveWrapper(_widths);
            _widths_wrapper.setNumber(rc.getNext());
            addEntry(Names.WIDTHS, new IndirectReference(_widths_wrapper));

            addEntry(Names.FIRSTCHAR, new PrimitiveInteger(start));
            addEntry(Names.LASTCHAR, new PrimitiveInteger(end));

            FontDescriptor fd = getDescriptor();
            fd.setNumber(rc.getNext());
            fd.setFontName(new Name(getBaseFont()));



            // The returned objects are ordered as the font, its widths array, then the
            // descriptor's own rendered objects.
            objects.push_back(new RenderedObject(rc, this));
            objects.push_back(new RenderedObject(rc, _widths_wrapper));

            ibex4.utils.helpers.ListHelper.addAll(objects,fd.render(rc)); 
            return objects;
        }
        /// <summary>
        /// Returns n unchanged when no TrueType file has been set.
        /// </summary>
        private int toPDFUnits(int n)
        {
            if (_source_ttf_font != null)
                return _source_ttf_font.convertToPDFUnits(n);

            return n;
        }
        public void setTTFFile(TTFileInMemory file)
        {
            _source_ttf_font = file;
        }
        public void setGlyphMetrics(GlyphMetric[] metrics)
        {
            _metrics = metrics;
        }

    }
}
