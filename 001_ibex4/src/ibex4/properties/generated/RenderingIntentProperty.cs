/*
 * Describes the string property "rendering-intent" with id 128.
 */
using ibex4.constants;
using ibex4.properties.bases;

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

        /// <summary>
        /// Delegates to the static getPropertyName, so an instance and a static lookup both give
        /// "rendering-intent". Setup comes from StringProperty.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public RenderingIntentProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
