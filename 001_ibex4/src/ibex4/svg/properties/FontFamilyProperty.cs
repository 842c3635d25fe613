/*
 * Inherited font-family property that defaults to helvetica.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    internal class FontFamilyProperty : StringProperty
    {
        public FontFamilyProperty(Node node) : base("font-family", node, "helvetica", Inheritance.INHERITED)
        {
        }
    }
}
