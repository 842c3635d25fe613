using System;
using System.Text;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.primitives {

    // Manages a PDF string.  This is distinct from the "String"
    // ibex4 primitive, which is a wrapper for the .NET basic String type.
    // In PDF, strings are immutable everywhere except in encryption, when
    // they can get permanently transformed in place in the file.
    internal class PrimitiveString : Primitive {
        protected StringBuilder _contents;

        /// <summary>
        /// The text is copied into a builder, and a null u gives an empty one, so _contents is
        /// never null afterwards.
        /// </summary>
        public PrimitiveString(PDFObject container, String u) : base(container) {
            this._contents = new StringBuilder(u);
        }

        public override void writeAsPDF(RenderingContext rc) {
            // convert the string of characters to the encoding we use for outputting
            if (this._contents != null) {
                // Text is converted through the fallback font's encoding, whatever fonts the page
                // uses.
                int outputType = rc.getFallbackFontHandle();

                Run r = new Run(12, outputType, 0);
                // Writing passes the containing object so that, when encryption is on, the string
                // is encrypted for that object.
                ExtendedList<object> converted = r.convertStringToLetters(rc, this._contents, outputType);

                // The escaping works with the output pretty happily!
                StringBuilder escapedText = r.escapeTextInPlace(rc, converted);

                // if the encryption is on, we must handle this string.
                rc.writePotentiallyEncryptedString(getContainingObject(), escapedText);
            }
        }

    }

    /// <summary>
    /// Static-only factory; the private constructor blocks instances. The doc argument is accepted
    /// but not used by any of these methods.
    /// </summary>
    internal class PrimitiveFactory {

        private PrimitiveFactory() {
        }

        public static PrimitiveString makeString(String text, DocumentBase doc, PDFObject containingObject) {
            return new PrimitiveString(containingObject, text);
        }

        public static PrimitiveString makeStringUnicode(String text, DocumentBase doc, PDFObject containingObject) {
            return new PrimitiveStringUnicode(containingObject, text);
        }

        /// <summary>
        /// Uses the current local time and adds no timezone suffix.
        /// </summary>
        public static PrimitiveDate makeDate(DocumentBase doc, PDFObject containingObject) {
            return new PrimitiveDate(containingObject);
        }

        public static PrimitiveDate makeDate(DocumentBase doc, PDFObject containingObject, DateTime date) {
            return new PrimitiveDate(containingObject, date);
        }

    }

    // Base type from which all 'primitive' classes derive:  when put into a PDF
    // file, they must render themselves as valid PDF.
    //
    // Primitives track their parent PDFObject so that the encryption
    // algorithm can transform strings in place.
    //
    internal abstract class Primitive : IWriteableAsPDF {

        /// <summary>
        /// Stays null when built through the parameterless constructor.
        /// </summary>
        private PDFObject _containingObject;

        protected Primitive() {
        }

        protected Primitive(PDFObject container) {
            this._containingObject = container;
        }

        protected PDFObject getContainingObject() {
            return this._containingObject;
        }

        public abstract void writeAsPDF(RenderingContext rc);

    }

    // DATE

    // PDF dates are strings of the form D:YYYYMMDDHHmmSS with an optional timezone.

    internal class PrimitiveDate : Primitive {

        protected StringBuilder _contents;


        /// <summary>
        /// Fixed-width fields give "D:" plus 4+2+2+2+2+2 digits, 16 characters in all, with no
        /// timezone.
        /// </summary>
        public PrimitiveDate(PDFObject container) : base(container) {
            DateTime dt = DateTime.Now;

            this._contents = new StringBuilder("D:");
            this.appendZeroFilled(this._contents, dt.Year, 4);
            this.appendZeroFilled(this._contents, dt.Month, 2);
            this.appendZeroFilled(this._contents, dt.Day, 2);
            this.appendZeroFilled(this._contents, dt.Hour, 2);
            this.appendZeroFilled(this._contents, dt.Minute, 2);
            this.appendZeroFilled(this._contents, dt.Second, 2);
        }

        /// <summary>
        /// Unlike the parameterless form, this appends the offset of the machine's current zone at
        /// the given date.
        /// </summary>
        public PrimitiveDate(PDFObject container, DateTime specified_date) : base(container) {
            this._contents = new StringBuilder("D:");
            this.appendZeroFilled(this._contents, specified_date.Year, 4);
            this.appendZeroFilled(this._contents, specified_date.Month, 2);
            this.appendZeroFilled(this._contents, specified_date.Day, 2);
            this.appendZeroFilled(this._contents, specified_date.Hour, 2);
            this.appendZeroFilled(this._contents, specified_date.Minute, 2);
            this.appendZeroFilled(this._contents, specified_date.Second, 2);

            // date is combined with the timezone.
            TimeZone tz = TimeZone.CurrentTimeZone;
            TimeSpan ts = tz.GetUtcOffset(specified_date);
            // Only whole hours of the offset are kept. +05:30 is written as "+05'00'", and a zone
            // whose whole-hour part is 0 is written as Z.
            int hours = ts.Hours;
            if (hours == 0) {
                this._contents.Append("Z");
            }
            else {
                if (hours < 0) {
                    this._contents.Append("-");
                }
                else {
                    this._contents.Append("+");
                }

                this.appendZeroFilled(this._contents, Math.Abs(hours), 2);
                // Minutes are always written as "'00'"; an offset of -5 h gives "-05'00'".
                this._contents.Append("'00'");
            }
        }

        /// <summary>
        /// Left-pads with zeros up to minLen but never truncates: 7 with minLen 2 gives "07", and
        /// 12345 with minLen 4 stays "12345".
        /// </summary>
        private void appendZeroFilled(StringBuilder buff, int baseval, int minLen) {
            string _val = Convert.ToString(baseval, ByteHelper.NZFormat);

            int padLen = minLen - _val.Length;

            for (int i = 0; i < padLen; ++i) {
                buff.Append("0");
            }

            buff.Append(_val);
        }

        public override void writeAsPDF(RenderingContext rc) {
            // convert the string of characters to the encoding we use for outputting
            if (this._contents != null) {
                int outputType = rc.getFallbackFontHandle();

                Run r = new Run(12, outputType, 0);
                ExtendedList<object> converted = r.convertStringToLetters(rc, this._contents, outputType);

                // The raw date text is written without the escaping step that PrimitiveString
                // uses.
                rc.writePotentiallyEncryptedString(getContainingObject(), this._contents);
            }
        }

    }

    // NUMERIC TYPES

    internal class PrimitiveInteger : Primitive {
        /// <summary>
        /// Stored as a long so both int and long constructors fit.
        /// </summary>
        private long value;

        public PrimitiveInteger(int _n) {
            this.value = _n;
        }

        public PrimitiveInteger(long _n) {
            this.value = _n;
        }

        /// <summary>
        /// The cast truncates toward zero: 4.9f becomes 4 and -4.9f becomes -4.
        /// </summary>
        public PrimitiveInteger(float _n) {
            this.value = (int)_n;
        }

        public override void writeAsPDF(RenderingContext rc) {
            rc.write(this.value);
        }

    }

    // INDIRECT REFERENCE

    // A primitive that does not convey content; it is a reference to a PDF
    // element that will be written into the stream later on.
    //
    // Cases where an indirect object will be used are:
    //
    // * Where a circular link is to be made;
    // * Where an object will be used elsewhere;
    // * Where it is important not to repeat the object;
    //

    internal class IndirectReference : Primitive {

        /// <summary>
        /// When null, writeAsPDF emits nothing.
        /// </summary>
        private IHasReference _contained;

        public IndirectReference(IHasReference contained) {
            _contained = contained;
        }

        public override void writeAsPDF(RenderingContext rc) {
            if (_contained != null) {
                _contained.getReference(rc);
            }
        }

    }

    /// <summary>
    /// Writes "n 0 R" with generation always 0. A null obj leaves the number at 0, giving "0 0 R".
    /// </summary>
    internal class IndirectReferenceStub : Primitive {

        private int _number;

        public IndirectReferenceStub(PDFObject obj) {
            if (obj != null) {
                this._number = obj.getNumber();
            }
        }

        public IndirectReferenceStub(int objectNumber) {
            this._number = objectNumber;
        }

        public override void writeAsPDF(RenderingContext rc) {
            // write me as 7 0 R
            rc.write(this._number);
            rc.write(" 0 R");
        }

    }

    internal class PrimitiveUnicodeString : Primitive {
        private byte[] contents_;
        public PrimitiveUnicodeString(byte[] s) {
            this.contents_ = s;
        }

        /// <summary>
        /// Hex string form: each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives
        /// "&lt;0AFF&gt;" and an empty array gives "&lt;&gt;".
        /// </summary>
        public static String preprocess(byte[] sourceBytes) {
            StringBuilder sb = new StringBuilder();
            sb.Append("<");
            for (int i = 0; i < sourceBytes.Length; ++i) {
                String sval = Convert.ToString(sourceBytes[i], 16);

                // Convert gives a single digit for values below 16, so this pads it to two.
                if (sval.Length < 2) {
                    sb.Append("0");
                }

                sb.Append(sval.ToUpper());
            }

            sb.Append(">");

            return sb.ToString();
        }

        public override void writeAsPDF(RenderingContext rc) {
            // A null array writes nothing, not even "<>".
            if (this.contents_ != null) {
                rc.write(preprocess(this.contents_));
            }
        }

    }

}
