using ibex4.constants;

namespace ibex4.hyperobjects
{
	/// <summary>
	/// Property ids under the names the overflow checker uses; each is the id that Ids gives.
	/// </summary>
	internal static class FONames
	{
		public const short PROPERTY_IBEX_WARN_ON_OVERFLOW = Ids.IBEX_WARNING_ON_OVERFLOW;
		public const short PROPERTY_HEIGHT = Ids.BLOCK_PROGRESSION_DIMENSION;
		public const short PROPERTY_MASTER_NAME = Ids.MASTER_NAME;
		// the components of the block-progression-dimension range
		public const short EIA_BLOCK_PROGRESSION_DIMENSION_MAXIMUM = Ids.MAXIMUM;
		public const short EIA_BLOCK_PROGRESSION_DIMENSION_OPTIMUM = Ids.OPTIMUM;
		public const short PROPERTY_IBEX_OVERFLOW_NORMALIZE_REF = Ids.IBEX_OVERFLOW_NORMALIZE_REF;
	}
}
