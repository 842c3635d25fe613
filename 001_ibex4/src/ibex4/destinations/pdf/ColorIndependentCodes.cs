/*
 * Holds the PDF content-stream operators as byte arrays encoded once, so writers can copy them
 * into output without converting strings each time. The static fields are shared by every subclass
 * and cover text objects, path building and painting, clipping, the graphics state stack and fixed
 * gray, RGB and CMYK operators. The four abstract accessors leave the choice of gray and color
 * operators to a subclass. PDF operators follow their operands, so a writer emits the numbers
 * first and then one of these arrays; most arrays carry no separator, so callers must write the
 * spaces.
 */
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
    // This is a place to put constant byte-lists to shorten strings, move
    // into ByteHelper where code changes are easy to make.

    // Note:  do not use PDF (as in PDFBytes) naming, there is a conflict with
    // the one class we need, PDFSignatureField
    internal abstract class ColorIndependentCodes {

        public static readonly byte[] BEGIN_TEXT = ByteHelper.getBytes("BT");
        /// <summary>
        /// Unlike BEGIN_TEXT, this array brings its own leading space and trailing newline, so it
        /// can follow the last text operator directly.
        /// </summary>
        public static readonly byte[] END_TEXT = ByteHelper.getBytes(" ET\n");

        public static readonly byte[] HORIZONTAL_SCALING = ByteHelper.getBytes("Tz");

        /// <summary>
        /// An empty array, for places that need a byte array but should write nothing.
        /// </summary>
        public static readonly byte[] NULL_BYTES = new byte[0];
        public static readonly byte[] SPACE_BYTES = ByteHelper.getBytes(" ");

        public static readonly byte[] PERCENT_BYTES = ByteHelper.getBytes("%");

        //
        // GRAPHICS
        //

        public static readonly byte[] CLIP_BYTES = ByteHelper.getBytes("W");
        /// <summary>
        /// "W n" makes the current path the clip and then ends it without painting; the starred
        /// form clips with the even-odd rule instead of nonzero winding.
        /// </summary>
        public static readonly byte[] CLIP_AND_END_BYTES = ByteHelper.getBytes("W n");
        public static readonly byte[] CLIP_STAR_AND_END_BYTES = ByteHelper.getBytes("W* n");
        public static readonly byte[] END_PATH = ByteHelper.getBytes("n");
        public static readonly byte[] CLOSE_PATH_BYTES = ByteHelper.getBytes("h");

        /// <summary>
        /// These are the first four numbers of a matrix with no scaling or rotation. Appending two
        /// offsets and Tm or cm, as in "1 0 0 1 72 700 Tm", moves the origin to (72, 700); the
        /// inverted form also flips the vertical axis.
        /// </summary>
        public static readonly byte[] TM_PREFIX_BYTES = ByteHelper.getBytes("1 0 0 1");
        public static readonly byte[] TM_PREFIX_BYTES_INVERTED = ByteHelper.getBytes("1 0 0 -1");

        //
        // OPERANDS
        //

        public static readonly byte[] TL_BYTES = ByteHelper.getBytes("TL");
        public static readonly byte[] TD_BYTES = ByteHelper.getBytes("Td");

        /// <summary>
        /// The kerned form keeps its own newline; TJ takes an array that mixes strings and spacing
        /// adjustments, while Tj takes one string.
        /// </summary>
        public static readonly byte[] OUTPUT_KERNED_BYTES_CR = ByteHelper.getBytes("TJ\n");
        public static readonly byte[] OUTPUT_NON_KERNED_BYTES = ByteHelper.getBytes("Tj");

        public static readonly byte[] RENDERMODE_STROKE_BYTES = ByteHelper.getBytes("1 Tr");
        public static readonly byte[] SET_STROKE_WIDTH_BYTES = ByteHelper.getBytes("w");

        public static readonly byte[] SET_HORIZONTAL_SCALING_BYTES = ByteHelper.getBytes("Tz");

        public static readonly byte[] SET_CHAR_SPACING_BYTES = ByteHelper.getBytes("Tc");

        public static readonly byte[] SET_WORD_SPACING_BYTES = ByteHelper.getBytes("Tw");

        public static readonly byte[] SET_RISE_BYTES = ByteHelper.getBytes("Ts");

        public static readonly byte[] GRAPHICS_MOVE_BYTES = ByteHelper.getBytes("m");
        public static readonly byte[] GRAPHICS_DO_LINE_BYTES = ByteHelper.getBytes("l");
        public static readonly byte[] GRAPHICS_DO_CURVE_BYTES = ByteHelper.getBytes("c");

        public static readonly byte[] DRAW_STROKE_BYTES = ByteHelper.getBytes("S");
        public static readonly byte[] STROKE_PATH_BYTES = ByteHelper.getBytes("s");

        public static readonly byte[] RECTANGLE_BYTES = ByteHelper.getBytes("re");
        public static readonly byte[] FILL_BYTES = ByteHelper.getBytes("f");

        public static readonly byte[] FILL_BYTES_USING_EVEN_ODD_RULE = ByteHelper.getBytes("f*");


        /// <summary>
        /// Each q that saves the graphics state needs a matching Q later in the same content
        /// stream.
        /// </summary>
        public static readonly byte[] PUSH_GRAPHICS_STACK_BYTES = ByteHelper.getBytes("q");
        public static readonly byte[] POP_GRAPHICS_STACK_BYTES_CR = ByteHelper.getBytes("Q\n");

        public static readonly byte[] EXECUTE_EXTERNAL_OBJECT_BYTES = ByteHelper.getBytes("Do");

        public static readonly byte[] CM_TRANSLATE = ByteHelper.getBytes("cm");
        public static readonly byte[] TM_TRANSLATE = ByteHelper.getBytes("Tm");

        public static readonly byte[] SET_FONT_BYTES = ByteHelper.getBytes("Tf");

        public static readonly byte[] SET_FILL_GRAY_BYTES_RGB = ByteHelper.getBytes("g");
        public static readonly byte[] SET_STROKE_GRAY_BYTES_RGB = ByteHelper.getBytes("G");

        public static readonly byte[] SET_STROKING_RGB_CR = ByteHelper.getBytes("RG");
        public static readonly byte[] SET_NON_STROKING_RGB = ByteHelper.getBytes("rg");

        public static readonly byte[] SET_NON_STROKING_CMYK = ByteHelper.getBytes("k");
        public static readonly byte[] SET_STROKING_CMYK = ByteHelper.getBytes("K");

        // accessor for the actual implementation of the operator(s)
        public abstract byte[] getSetNonStrokingGrayBytes();
        /// <summary>
        /// Callers that go through these accessors get the subclass's operator bytes and need not
        /// know which color model it writes.
        /// </summary>
        public abstract byte[] getSetStrokingGrayBytes();
        public abstract byte[] getSetNonStrokingColorBytes();
        public abstract byte[] getSetStrokingColorBytes();

    }
}
