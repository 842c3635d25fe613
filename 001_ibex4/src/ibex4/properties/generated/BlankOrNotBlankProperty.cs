/*
 * Describes the string property "blank-or-not-blank" with id 173, whose starting value is the
 * keyword "any".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class BlankOrNotBlankProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "blank-or-not-blank";
        }

        public override short getId()
        {
            return 173;
        }

        /// <summary>
        /// Sets the starting value through setSpecified. It uses the same literal that getDefault
        /// returns, so a change to one must be made to the other.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "any");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "any";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public BlankOrNotBlankProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
