/*
 * Describes the "letter-spacing" property with id 117, built on NormalLengthSpaceInherit, whose
 * starting value is the keyword "normal".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class LetterSpacingProperty : NormalLengthSpaceInherit
    {
        public static string getPropertyName()
        {
            return "letter-spacing";
        }

        public override short getId()
        {
            return 117;
        }

        /// <summary>
        /// Sets "normal" through setSpecified, matching getDefault. Both literals have to change
        /// together for the initial value and the reported default to agree.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "normal");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "normal";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public LetterSpacingProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
