using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies an additional level of embedding or an override for the Unicode bidirectional algorithm.
	/// </summary>
	internal class UnicodeBidiProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "unicode-bidi";
		}

		public override short getId()
		{
			return 214;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "normal");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "normal";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public UnicodeBidiProperty(RenderingContext rc) : base(rc, "normal", "embed", "bidi-override")
		{
		}
	}
}
