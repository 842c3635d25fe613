/*
 * Comparers that sort footnotes, or footnote bodies by their containing footnote, into ascending
 * footnote number by subtracting one number from the other. An argument that is null or of another
 * type makes the pair compare as equal.
 */
using System.Collections.Generic;
using ibex4.formattingobjects;

namespace ibex4.regions
{
    class CompareFootnotesByNumber : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            FOFootnote f1 = x as FOFootnote;
            FOFootnote f2 = y as FOFootnote;
            if (f1 != null && f2 != null) {
                // A negative result puts x first; numbers 3 and 5 give -2.
                return f1.getFootnoteNumber() - f2.getFootnoteNumber();
            }
            return 0;
        }
    }

    class CompareFootnotesByNumberBody : System.Collections.IComparer
    {
        public int Compare(object x, object y)
        {
            FOFootnoteBody f1 = x as FOFootnoteBody;
            FOFootnoteBody f2 = y as FOFootnoteBody;
            if (f1 != null && f2 != null) {
                // Bodies are ordered by their owning footnote's number, not by anything on the
                // body itself.
                return f1.containingFootnote.getFootnoteNumber() - f2.containingFootnote.getFootnoteNumber();
            }
            return 0;
        }
    }

    class CompareFootnoteBodyByNumberT : IComparer<FOFootnoteBody>
    {
        public int Compare(FOFootnoteBody f1, FOFootnoteBody f2)
        {
            if (f1 != null && f2 != null)
            {
                return f1.containingFootnote.getFootnoteNumber() - f2.containingFootnote.getFootnoteNumber();
            }
            return 0;
        }
    }
}
