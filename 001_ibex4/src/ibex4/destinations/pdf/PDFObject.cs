/*
 * Base for PDF objects that carry an object number, where 0 counts as not yet numbered. Either
 * setNumberIfZero overload draws the next number from an ObjectNumberer, passed directly or taken
 * from the RenderingContext, and only while the number is still 0. getReference writes the
 * indirect reference form of the number. getRenderedObjects numbers the object first and then
 * wraps it in a one-item list. Subclasses supply writeAsPDF.
 */
using System.Text;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
    internal abstract class PDFObject : IWriteableAsPDF, IHasReference
    {
        //--------------------------------------------------------------------------
        // fields

        private int _number;

        //--------------------------------------------------------------------------
        // abstract methods

        public abstract void writeAsPDF(RenderingContext rc);

        //--------------------------------------------------------------------------
        // constructor

        public PDFObject(int number) { _number = number; }

        public void setNumber(int n) { _number = n; }

        public PDFObject setNumberIfZero(ObjectNumberer on)
        {
            // A null numberer or an object that already has a number leaves things unchanged; e.g.
            // number 0 with next value 7 becomes 7, and a second call keeps 7. Returns this so
            // calls can be chained.
            if (on != null && _number == 0) { setNumber(on.getNext()); };
            return this;
        }

        public PDFObject setNumberIfZero(RenderingContext rc)
        {
            if (_number == 0)
            {
                // If the context has no numberer, the number stays 0.
                var n = rc.getObjectNumberer(); if (n != null) { setNumber(n.getNext()); }
            };
            return this;
        }

        public int getNumber() { return _number; }

        //--------------------------------------------------------------------------
        // protected methods

        public void getReference(RenderingContext rc)
        {
            // The generation is written as 0 in every case, so number 12 gives "12 0 R ". If no
            // number has been assigned yet, the output is "0 0 R ".
            rc.write(_number); rc.write(" 0 R ");
        }

        //--------------------------------------------------------------------------
        // private methods

        private void open(StringBuilder buff) { buff.Append(_number).Append(" 0 obj\n"); }
        /// <summary>
        /// Appends the object trailer plus a blank line, to pair with the header that open writes.
        /// </summary>
        private void close(StringBuilder buff) { buff.Append("endobj\n\n"); }

        //--------------------------------------------------------------------------
        // virtual methods

        public virtual ExtendedList<object> getRenderedObjects(RenderingContext rc)
        {
            var result = new ExtendedList<object>();
            // Numbers the object before wrapping it. Because setNumberIfZero only acts on 0,
            // repeated calls keep the same number.
            setNumberIfZero(rc);
            result.push_back(new RenderedObject(rc, this));
            return result;
        }

        /// <summary>
        /// Does nothing here; overriding classes supply any behaviour.
        /// </summary>
        public virtual void freeSpace() { }
    }
}
