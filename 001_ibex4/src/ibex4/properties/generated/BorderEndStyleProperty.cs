using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the line style of the end border of an area.
	/// </summary>
	internal class BorderEndStyleProperty : ValidatingBorderStyleProperty
	{
		public static string getPropertyName()
		{
			return "border-end-style";
		}

		public override short getId()
		{
			return 42;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "none");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "none";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderEndStyleProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
