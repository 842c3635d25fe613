using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the weight of the font: normal, bold, bolder, lighter or 100 to 900.
	/// </summary>
	internal class FontWeightProperty : FontWeight
	{
		public static string getPropertyName()
		{
			return "font-weight";
		}

		public override short getId()
		{
			return 72;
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

		public FontWeightProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
