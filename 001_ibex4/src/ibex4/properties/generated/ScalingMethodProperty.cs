/*
 * Declares scaling-method as an enumerated property with three keywords and auto as its starting
 * value.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the method used to scale a bitmapped graphic.
	/// </summary>
	internal class ScalingMethodProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "scaling-method";
		}

		public override short getId()
		{
			return 103;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary>
		/// These three keywords are the values handed to EnumProperty. auto, which initialise and
		/// getDefault both use, is the first of them.
		/// </summary>
		public ScalingMethodProperty(RenderingContext rc) : base(rc, "auto", "integer-pixels", "resample-any-method")
		{
		}
	}
}
