/*
 * Defines the property "target-stylesheet" with id 162, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TargetStylesheetProperty : Property
    {
        /// <summary>
        /// Static, so the name can be read without an instance, and getName returns this same text.
        /// </summary>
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
