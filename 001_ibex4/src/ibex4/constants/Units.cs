/*
 * Unit suffixes for lengths, held as strings: centimetres, pixels, inches, millimetres, points,
 * percent (the sign "%"), em and pica.
 */
namespace ibex4.constants
{
    internal class Units
    {
        public const string CM = "cm";

        public const string PX = "px";

        public const string IN = "in";

        public const string MM = "mm";

        public const string PT = "pt";

        public const string PERCENT = "%";

        public const string EM = "em";

        public const string PC = "pc";
    }
}
