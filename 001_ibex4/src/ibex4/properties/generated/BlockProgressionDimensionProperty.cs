/*
 * Generated property class for block-progression-dimension. It is set to auto when initialised,
 * getDefault also returns auto, and percentages are passed to BlockProgressionBase as referring to
 * height.
 */
using ibex4.logical;
using ibex4.properties.bases;
using ibex4.properties.compound;
using ibex4.renderer;
namespace ibex4.properties.generated 
{ 
	internal class BlockProgressionDimensionProperty : ibex4.properties.compound.BlockProgressionBase
	{ 
		public static string getPropertyName()
		{
			return "block-progression-dimension";
		}

		public override short getId()
		{
			return Generated_Enums.PROPid_block_progression_dimension;
		}

		public override void initialise(RenderingContext rc)
		{
			// Must agree with getDefault, which returns the same value.
			setSpecified(rc, "auto");
		}
		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BlockProgressionDimensionProperty(RenderingContext rc)
			: base(rc, ibex4.constants.ePercentRefersTo.height) { }
	}
}
