using System;

namespace ibex4.utils
{
	/// <summary>
	/// Diagnostics holder for logging lengths in millipoints, named by the table classes
	/// with variable headers through a using alias. The code calls none of its members
	/// today, so it has none.
	/// </summary>
	internal static class logger_mps
	{
	}
}
