using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the space before the first area of a block.
	/// </summary>
	internal class SpaceBeforeProperty : compound.Space
	{
		public static string getPropertyName()
		{
			return "space-before";
		}

		public override short getId()
		{
			return 85;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public SpaceBeforeProperty(RenderingContext rc) : base(rc, ePercentRefersTo.block_progression_dimension)
		{
		}
	}
}
