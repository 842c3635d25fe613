/*
 * Describes the "color" property with id 126, built on ColorInherit. Its starting value is read
 * from configuration rather than written as a literal here.
 */
using ibex4.constants;
using ibex4.properties.bases;

namespace ibex4.properties.generated
{
    internal class ColorProperty : ColorInherit
    {
        public static string getPropertyName()
        {
            return "color";
        }

        public override short getId()
        {
            return 126;
        }

        /// <summary>
        /// Passes ibex4.config.UA2.DefaultForegroundColor to setSpecified. getDefault reads the
        /// same setting, so changing that config value moves both the initial value and the
        /// reported default.
        /// </summary>
        public override void initialise(ibex4.renderer.RenderingContext rc)
        {
            setSpecified(rc, ibex4.config.UA2.DefaultForegroundColor);
        }

        public static string getDefault(ibex4.renderer.RenderingContext rc)
        {
            return ibex4.config.UA2.DefaultForegroundColor;
        }

        public override string getName()
        {
            return getPropertyName();
        }

        public ColorProperty(ibex4.renderer.RenderingContext rc) : base(rc)
        {
        }
    }
}
