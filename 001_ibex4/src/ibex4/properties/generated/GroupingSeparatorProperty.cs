/*
 * Describes the string property "grouping-separator" with id 170, whose starting value is null.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class GroupingSeparatorProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "grouping-separator";
        }

        public override short getId()
        {
            return 170;
        }

        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, null);
        }

        /// <summary>
        /// Returns null, the same value initialise passes to setSpecified. Any caller reading this
        /// default must cope with a null string.
        /// </summary>
        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return null;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public GroupingSeparatorProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
