/*
 * Describes the string property "internal-destination" with id 155, which also carries the
 * NotParseable interface from ibex4.interfaces.
 */
using ibex4.constants;
using ibex4.interfaces;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    /// <summary>
    /// NotParseable is listed next to StringProperty, and this class adds no members for it beyond
    /// what the base supplies.
    /// </summary>
    internal class InternalDestinationProperty : StringProperty, NotParseable
    {
        public static string getPropertyName()
        {
            return "internal-destination";
        }

        public override short getId()
        {
            return 155;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public InternalDestinationProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
