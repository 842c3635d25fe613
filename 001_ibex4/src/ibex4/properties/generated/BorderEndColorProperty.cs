using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the colour of the end border of an area.
	/// </summary>
	internal class BorderEndColorProperty : ColorInherit
	{
		public static string getPropertyName()
		{
			return "border-end-color";
		}

		public override short getId()
		{
			return 41;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderEndColorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
