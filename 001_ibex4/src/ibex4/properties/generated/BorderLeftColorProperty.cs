using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the colour of the left border of an area.
	/// </summary>
	internal class BorderLeftColorProperty : ColorInherit
	{
		public static string getPropertyName()
		{
			return "border-left-color";
		}

		public override short getId()
		{
			return 50;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderLeftColorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
