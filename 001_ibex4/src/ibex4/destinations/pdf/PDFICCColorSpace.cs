/*
 * A PDF dictionary with no members of its own; it is built through base(0).
 */
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.logging;

namespace ibex4.destinations.pdf
{
    internal class PDFICCColorSpace : PDFDictionary
    {
        public PDFICCColorSpace() : base(0)
        {
        }
    }
}
