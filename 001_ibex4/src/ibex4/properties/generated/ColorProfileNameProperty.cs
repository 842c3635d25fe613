/*
 * Describes the string property "color-profile-name" with id 127.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ColorProfileNameProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "color-profile-name";
        }

        public override short getId()
        {
            return 127;
        }

        /// <summary>
        /// Delegates to getPropertyName, so both the instance and the static lookup give
        /// "color-profile-name". Setup comes from StringProperty.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public ColorProfileNameProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
