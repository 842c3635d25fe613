using ibex4.destinations.pdf.primitives;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
    // PDFSignatureField

    // This is just a dictionary that's annotated properly to work as a signature field in 
    // pdf.  Signature fields need to be visible (i.e. they are like annotations), so straight
    // dictionaries are not enough.

    internal class PDFSignatureField : PDFDictionary {
        /// <summary>
        /// Every instance writes this same /T value.
        /// </summary>
        public const string UNIQUE_NAME = "sig-field-name";

        public PDFSignatureField(RenderingContext rc, ILogicalFontRO defaultFont) {

            // required in Signature Field
            addEntry(Names.F, new PrimitiveInteger(4)); // flags set to print

            // required in all annotations
            addEntry(Names.TYPE, Names.ANNOT);

            // REQUIRED in Signature Field
            addEntry(Names.FT, Names.SIG);
            // The Widget subtype is what makes the field a visible annotation rather than a bare
            // dictionary.
            addEntry(Names.SUBTYPE, Names.WIDGET);
            addEntry(Names.T, new PrimitiveString(this, UNIQUE_NAME));
            string fontName = defaultFont.getUniqueName();

            // A font size of 0 in /DA lets the viewer size text automatically, and "0 g" sets a
            // black fill. fontName must match a font resource name.
            addEntry(Names.DA, new PrimitiveString(this, "/" + fontName + " 0 Tf 0 g"));
            addEntry(Names.MK, new PrimitiveDictionary()); //indicates a 0-degree rotation
            // Fixed rectangle in user space as x1 y1 x2 y2: 290.68314 - 175.15521 gives about
            // 115.5 wide, and 708.6063 - 682.51935 gives about 26.1 high.
            float[] floats = new float[] { 175.15521f, 682.51935f, 290.68314f, 708.6063f };
            addEntry(Names.RECT, new PrimitiveArrayOfFloats(floats));
        }
    }
}
