/*
 * Describes the string property "clip" with id 139.
 */
using ibex4.constants;
using ibex4.properties.bases;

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

        /// <summary>
        /// Delegates to the static getPropertyName, so the instance and static names match.
        /// Initialisation is inherited from StringProperty.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public ClipProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
