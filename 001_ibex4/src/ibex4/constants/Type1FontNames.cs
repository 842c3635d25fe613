/*
 * Lower-case names of fourteen Type 1 font faces: Courier, Helvetica and Times, each in regular,
 * bold, italic and bold-italic, plus ZapfDingbats and Symbol.
 */
namespace ibex4.constants
{
    internal class Type1FontNames
    {
        public static readonly string COURIER = "courier";

        public static readonly string COURIERB = "courier-bold";

        public static readonly string COURIERI = "courier-italic";

        public static readonly string COURIERBI = "courier-bold-italic";

        public static readonly string HELV = "helvetica";

        public static readonly string HELVB = "helvetica-bold";

        public static readonly string HELVI = "helvetica-italic";

        public static readonly string HELVBI = "helvetica-bold-italic";

        public static readonly string TIMES = "times";

        public static readonly string TIMESB = "times-bold";

        public static readonly string TIMESI = "times-italic";

        public static readonly string TIMESBI = "times-bold-italic";

        /// <summary>
        /// This value is written as one word with no hyphen, whereas the other values join family
        /// and style with hyphens.
        /// </summary>
        public static readonly string ZAPF = "zapfdingbats";

        public static readonly string SYMBOL = "symbol";
    }
}
