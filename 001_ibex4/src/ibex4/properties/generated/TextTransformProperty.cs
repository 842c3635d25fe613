/*
 * Describes the string property "text-transform" with id 123, whose starting value is "none".
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class TextTransformProperty : StringProperty
    {
        public static string getPropertyName()
        {
            return "text-transform";
        }

        public override short getId()
        {
            return 123;
        }

        /// <summary>
        /// Sets "none" through setSpecified, matching getDefault. A different default needs the
        /// identical edit in both methods so they stay consistent.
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

        public TextTransformProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
