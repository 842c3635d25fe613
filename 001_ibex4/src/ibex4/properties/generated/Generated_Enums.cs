using ibex4.constants;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The property ids that the generated code reads by their PROPid_ names, taken from Ids.
	/// </summary>
	internal static class Generated_Enums
	{
		public const short PROPid_block_progression_dimension = Ids.BLOCK_PROGRESSION_DIMENSION;
		public const short PROPid_leader_length = Ids.LEADER_LENGTH;
		public const short PROPid_range_optimum = Ids.RANGE_OPTIMUM;
	}
}
