/*
 * Defines the property named "auto-restore" with numeric id 150, reported through overrides of
 * Property.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class AutoRestoreProperty : Property
    {
        /// <summary>
        /// Static, so callers can get the name without an instance, and getName hands back exactly
        /// this string.
        /// </summary>
        public static string getPropertyName()
        {
            return "auto-restore";
        }

        public override short getId()
        {
            return 150;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public AutoRestoreProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
