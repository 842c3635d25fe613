using ibex4.attributes;
using ibex4.constants;
using ibex4.datatypes;
using ibex4.properties.bases;
using ibex4.xml.fo.complex;

namespace ibex4.properties.generated
{
    internal class TargetStylesheetProperty : Property
    {
        public static string getPropertyName()
        {
            return "target-stylesheet";
        }

        public override short getId()
        {
            return 162;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TargetStylesheetProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
