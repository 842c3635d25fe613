/*
 * Defines the property named "active-state" and gives it the numeric id 149; both come back
 * through overrides of Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ActiveStateProperty : Property
    {
        /// <summary>
        /// Static, so the name can be read without creating an instance, and getName returns this
        /// same text.
        /// </summary>
        public static string getPropertyName()
        {
            return "active-state";
        }

        public override short getId()
        {
            return 149;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ActiveStateProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
