using ibex4.attributes;
using ibex4.constants;
using ibex4.datatypes;
using ibex4.properties.bases;
using ibex4.xml.fo.complex;

namespace ibex4.properties.generated
{
    internal class ShowDestinationProperty : Property
    {
        public static string getPropertyName()
        {
            return "show-destination";
        }

        public override short getId()
        {
            return 157;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ShowDestinationProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
