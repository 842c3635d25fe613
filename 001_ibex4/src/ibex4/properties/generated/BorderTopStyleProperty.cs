using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the line style of the top border of an area.
	/// </summary>
	internal class BorderTopStyleProperty : ValidatingBorderStyleProperty
	{
		public static string getPropertyName()
		{
			return "border-top-style";
		}

		public override short getId()
		{
			return 45;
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

		public BorderTopStyleProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
