namespace ibex4.svg
{
	/// <summary>
	/// Each non-empty field counts once toward the selector's specificity.
	/// </summary>
	class SelectorPart
	{
		/// <summary>
		/// Selector is for fonts or named element, eg <g elementname="a-string"
		/// </summary>
		public string type_name; //!< Selector is for fonts, or for named element

		public string id=null;
		public string class_name;
	}
}
