namespace ibex4.interfaces
{
	/// <summary>
	/// Check this node for overflow and report it if it has overflowed.
	/// </summary>
	internal interface SupportsOverflowReporting
	{
		void checkOverflowAndReport();
	}
}
