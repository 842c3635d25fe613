using ibex4.utils.helpers;

namespace ibex4.destinations.pdf {
    // This is a place to put constant byte-lists to shorten strings, move
    // into ByteHelper where code changes are easy to make.
    // Note:  do not use PDF (as in PDFBytes) naming, there is a conflict with
    // the one class we need, PDFSignatureField
    internal class Bytes {
        public Bytes() {
        }

        public static readonly byte[] SPACE = ByteHelper.getBytes(" ");
        /// <summary>
        /// Leading space lets a caller write "7 0" and then this to get "7 0 R", the PDF indirect
        /// reference syntax.
        /// </summary>
        public static readonly byte[] REF = ByteHelper.getBytes(" R");
        /// <summary>
        /// The leading space keeps the token before it separated even where a reader ignores the
        /// newline.
        /// </summary>
        public static readonly byte[] CR = ByteHelper.getBytes(" \n");
        public static readonly byte[] OPEN_SQ = ByteHelper.getBytes("[");
        public static readonly byte[] CLOSE_SQ = ByteHelper.getBytes("]");
        public static readonly byte[] OPEN_ANGLE = ByteHelper.getBytes("<");
        public static readonly byte[] CLOSE_ANGLE = ByteHelper.getBytes(">");
        public static readonly byte[] OPEN_ROUND = ByteHelper.getBytes("(");
        public static readonly byte[] CLOSE_ROUND = ByteHelper.getBytes(")");

        /// <summary>
        /// PDF needs an end-of-line after the stream keyword and before endstream, so both markers
        /// carry their own newline.
        /// </summary>
        public static readonly byte[] STREAM = ByteHelper.getBytes("stream\n");
        public static readonly byte[] END_STREAM = ByteHelper.getBytes("\nendstream\n");

        /// <summary>
        /// Opens a PDF dictionary; END_MAP closes it. Each ends in a newline.
        /// </summary>
        public static readonly byte[] MAP = ByteHelper.getBytes("<<\n");
        public static readonly byte[] END_MAP = ByteHelper.getBytes(">>\n");

    }
}
