/*
 * Holds shared string constants for XSL values; the class is abstract and has a protected
 * constructor, so it is never instantiated directly.
 */
namespace ibex4.logical
{
    abstract class XSLClass
    {
        protected XSLClass()
        {
        }

        public static string UNDEFINED = "undefined";

        public static string XSL_BEFORE_FLOAT = "xsl-before-float";
    };
}
