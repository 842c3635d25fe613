using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Formatting is restricted to odd, even or any pages when this page master is selected.
	/// </summary>
	internal class OddOrEvenProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "odd-or-even";
		}

		public override short getId()
		{
			return 185;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "any");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "any";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public OddOrEvenProperty(RenderingContext rc) : base(rc, "odd", "even", "any")
		{
		}
	}
}
