/*
 * Describes the property "grouping-size" with id 171, built directly on Property, whose starting
 * value is null.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class GroupingSizeProperty : Property
    {
        public static string getPropertyName()
        {
            return "grouping-size";
        }

        public override short getId()
        {
            return 171;
        }

        /// <summary>
        /// Passes null to setSpecified, matching getDefault. Anyone reading the default gets null
        /// rather than a number or text.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, null);
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return null;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public GroupingSizeProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
