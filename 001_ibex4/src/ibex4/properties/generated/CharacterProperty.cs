/*
 * Describes the string property "character" with id 116.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class CharacterProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "character";
        }

        public override short getId()
        {
            return 116;
        }

        /// <summary>
        /// Returns the static name, so an instance and the static lookup both report "character".
        /// Initialisation is left to StringProperty.
        /// </summary>
        public override string getName()
        {
            return getPropertyName();
        }

        public CharacterProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
