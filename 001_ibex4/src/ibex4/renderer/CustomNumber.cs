namespace ibex4.renderer
{
	/// <summary>
	/// CustomNumber holds the state of a custom number counter.
	/// </summary>
	class CustomNumber
	{
		public int value;
		public bool post_increment;
		public bool pre_increment;
		/// <summary>
		/// Last value displayed by a current-value citation, read by max-value citations; starts at
		/// 0.
		/// </summary>
		public int max_value_written;
	}
}
