/*
 * Describes the string property "treat-as-word-space" with id 124.
 */
using ibex4.constants;
using ibex4.properties.bases;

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

        /// <summary>
        /// Delegates to the static getPropertyName, so an instance and a static lookup both report
        /// "treat-as-word-space". Setup is inherited from StringProperty.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public TreatAsWordSpaceProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
