/*
 * Defines border-right-style on the validating border-style base. getPropertyName and getName give
 * its name, and it starts as "none" when initialised.
 */
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the line style of the right border of an area.
	/// </summary>
	internal class BorderRightStyleProperty : ValidatingBorderStyleProperty
	{
		public static string getPropertyName()
		{
			return "border-right-style";
		}

		public override short getId()
		{
			return 54;
		}

		public override void initialise(RenderingContext rc)
		{
			// The value goes through the base class's setSpecified. Keep this literal equal to the
			// one getDefault returns, because both give the initial value.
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

		public BorderRightStyleProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
