using ibex4.constants;

namespace ibex4.logical
{
	/// <summary>
	/// The two components of border-separation, as SeparationHelper reads them.
	/// </summary>
	internal static class FunctionLiterals
	{
		public const short block_progression_dimension = Ids.BSEP_BLOCK_PROGRESSION_DIRECTION;
		public const short inline_progression_dimension = Ids.BSEP_INLINE_PROGRESSION_DIRECTION;
	}
}
