using ibex4.attributes;
using ibex4.constants;
using ibex4.datatypes;
using ibex4.properties.bases;
using ibex4.xml.fo.complex;

namespace ibex4.properties.generated
{
    internal class RenderingIntentProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "rendering-intent";
        }

        public override short getId()
        {
            return 128;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public RenderingIntentProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
