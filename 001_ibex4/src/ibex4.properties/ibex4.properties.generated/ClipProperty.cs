using ibex4.attributes;
using ibex4.constants;
using ibex4.datatypes;
using ibex4.properties.bases;
using ibex4.xml.fo.complex;

namespace ibex4.properties.generated
{
    internal class ClipProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "clip";
        }

        public override short getId()
        {
            return 139;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ClipProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
