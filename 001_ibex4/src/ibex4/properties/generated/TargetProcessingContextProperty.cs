/*
 * Defines the property "target-processing-context" with id 161, built directly on Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TargetProcessingContextProperty : Property
    {
        /// <summary>
        /// Static name lookup. getName delegates here, so the instance and static names cannot
        /// diverge.
        /// </summary>
        public static string getPropertyName()
        {
            return "target-processing-context";
        }

        public override short getId()
        {
            return 161;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public TargetProcessingContextProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
