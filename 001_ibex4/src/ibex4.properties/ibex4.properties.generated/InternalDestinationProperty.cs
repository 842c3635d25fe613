using ibex4.attributes;
using ibex4.constants;
using ibex4.datatypes;
using ibex4.interfaces;
using ibex4.properties.bases;
using ibex4.xml.fo.complex;

namespace ibex4.properties.generated
{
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
