namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// HyphenCounts counts the ascii, unicode and soft hyphens.
	/// </summary>
	class HyphenCounts
	{
		public int ascii;
		public int unicode;
		public int soft;

		public bool getHasAnyHyphens()
		{
			return ascii + unicode + soft > 0;
		}

		/// <summary>
		/// One shared instance with public mutable fields, so treat it as read-only.
		/// </summary>
		public static HyphenCounts ZERO = new HyphenCounts();
	}
}
