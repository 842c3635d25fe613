 /*
  * Single-bit values for the PDF font descriptor Flags entry, combined with bitwise OR by the font
  * creators; for example, serif plus italic gives 66.
  */
 namespace ibex4.fonts
{
    class FontDescriptorFlags {
        public static readonly int FLAGS_FIXEDWIDTH = 1;
        public static readonly int FLAGS_SERIF = 2;
        public static readonly int FLAGS_SYMBOLIC = 4;
        public static readonly int FLAGS_SCRIPT = 8;
        public static readonly int FLAGS_ABOBEROMAN = 32;
        public static readonly int FLAGS_ITALIC = 64;
        public static readonly int FLAGS_ALLCAPS = 65536;
        public static readonly int FLAGS_SMALLCAPS = 131072;
        public static readonly int FLAGS_FORCEBOLDATSMALLSIZES = 262144;
    }  
}
