/*
 * Shared spellings of five PDF resource dictionary category names: ExtGState, Font, XObject,
 * Shading and Pattern.
 */
namespace ibex4.utils
{
    internal abstract class ResourceClass
    {
        public const string EXTGSTATE = "ExtGState";

        public const string FONT = "Font";

        public const string XOBJECT = "XObject";

        public const string SHADING = "Shading";

        public const string PATTERN = "Pattern";

    }
}
