using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the space after the last area of a block.
	/// </summary>
	internal class SpaceAfterProperty : compound.Space
	{
		public static string getPropertyName()
		{
			return "space-after";
		}

		public override short getId()
		{
			return 86;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public SpaceAfterProperty(RenderingContext rc) : base(rc, ePercentRefersTo.block_progression_dimension)
		{
		}
	}
}
