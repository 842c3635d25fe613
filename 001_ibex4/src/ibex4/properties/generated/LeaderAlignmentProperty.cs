/*
 * Describes the string property "leader-alignment" with id 143, whose starting value is "none".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class LeaderAlignmentProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "leader-alignment";
        }

        public override short getId()
        {
            return 143;
        }

        /// <summary>
        /// Hands "none" to setSpecified, the same value getDefault returns. Editing only one of
        /// them would make the initial value and the reported default disagree.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, "none");
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return "none";
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public LeaderAlignmentProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
