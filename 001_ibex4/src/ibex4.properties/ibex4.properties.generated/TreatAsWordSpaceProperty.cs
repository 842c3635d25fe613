using ibex4.attributes;
using ibex4.constants;
using ibex4.datatypes;
using ibex4.properties.bases;
using ibex4.xml.fo.complex;

namespace ibex4.properties.generated
{
    internal class TreatAsWordSpaceProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "treat-as-word-space";
        }

        public override short getId()
        {
            return 124;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TreatAsWordSpaceProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
