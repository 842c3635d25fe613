using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The font size computed for an object, in the units and keywords of font-size.
	/// </summary>
	internal class CalculatedFontSizeProperty : FontSize
	{
		public static string getPropertyName()
		{
			return "calculated-font-size";
		}

		public override short getId()
		{
			return 67;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "medium");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "medium";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public CalculatedFontSizeProperty(RenderingContext rc) : base(rc, ePercentRefersTo.font_size)
		{
		}
	}
}
