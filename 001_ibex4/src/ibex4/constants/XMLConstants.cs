/*
 * Holds the namespace declaration prefix "xmlns:", with the colon included.
 */
namespace ibex4.constants
{
    internal class XMLConstants
    {
        public static string XMLNS = "xmlns:";
    }
}
