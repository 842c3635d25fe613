/*
 * Describes the "word-spacing" property with id 125, built on NormalLengthSpaceInherit, whose
 * starting value is the keyword "normal".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class WordSpacingProperty : NormalLengthSpaceInherit
    {
        public static string getPropertyName()
        {
            return "word-spacing";
        }

        public override short getId()
        {
            return 125;
        }

        /// <summary>
        /// Sets "normal" through setSpecified, the same literal getDefault returns. Editing only
        /// one would leave the initial value and the reported default out of step.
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

        public WordSpacingProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
