using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the colour of the top border of an area.
	/// </summary>
	internal class BorderTopColorProperty : ColorInherit
	{
		public static string getPropertyName()
		{
			return "border-top-color";
		}

		public override short getId()
		{
			return 44;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderTopColorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
