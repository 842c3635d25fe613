using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the line style of the left border of an area.
	/// </summary>
	internal class BorderLeftStyleProperty : ValidatingBorderStyleProperty
	{
		public static string getPropertyName()
		{
			return "border-left-style";
		}

		public override short getId()
		{
			return 51;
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

		public BorderLeftStyleProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
