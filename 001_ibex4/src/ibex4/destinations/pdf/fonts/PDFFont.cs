/*
 * Base class for PDF font dictionaries. Each font starts with a /Type /Font entry and is named
 * after its logical font, with a leading slash. By default, render returns a list that holds only
 * this font as a rendered object.
 */
using ibex4.destinations.pdf.fonts;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;


namespace ibex4.destinations.pdf.fonts
{
                abstract class PDFFont : PDFDictionary, IPhysicalFont, ANamedPDFObject
        {
        private ILogicalFont _logical_font;

        public abstract string getBaseFont();
        

        public PDFFont(ILogicalFont logical)
        {
            _logical_font = logical;
            addEntry(Names.TYPE, Names.FONT);
        }

        public ILogicalFont getLogical()
        {
            return _logical_font;
        }

        /// <summary>
        /// Same as getUniqueName, so the PDF object name and the font name always match.
        /// </summary>
        public string getNamedPDFObjectName()
        {
            return getUniqueName();
        }

        public string getUniqueName()
        {
            // Adds a slash to the logical font's unique name, so F1 becomes /F1. The logical font
            // must not be null.
            return "/" + _logical_font.getUniqueName();
        }

        /// <summary>
        /// Virtual, so a subclass can return more objects than this single entry.
        /// </summary>
        public virtual ExtendedList<object> render(RenderingContext rc)
        {
            ExtendedList<object> l = new ExtendedList<object>();
            l.push_back(new RenderedObject(rc, this));
            return l;
        }
    }
}
