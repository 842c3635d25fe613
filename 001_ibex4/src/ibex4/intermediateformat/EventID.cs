namespace ibex4.intermediateformat
{
	/// <summary>
	/// The event markers that IntermediateFormat writes into the temporary file,
	/// one int before each element start, attribute, end of attribute list, text run,
	/// element end and end of file. IFIterator reads them back with the same values.
	/// </summary>
	internal static class EventID
	{
		/// <summary> start of an FO element whose name is written as its element id </summary>
		public const int START_ELEMENT_ID = 1;

		/// <summary> end of the element most recently started </summary>
		public const int END_ELEMENT = 2;

		/// <summary> text which needs no escaping </summary>
		public const int CDATA = 3;

		/// <summary> attribute whose name is written as its property id </summary>
		public const int ATTRIBUTE_ID = 4;

		/// <summary> start of an element whose name is written as a string </summary>
		public const int START_ELEMENT = 5;

		/// <summary> attribute whose name is written as a string </summary>
		public const int ATTRIBUTE = 6;

		/// <summary> closes the attribute list of the element just started </summary>
		public const int START_ATTRIBUTES_LIST = 7;

		/// <summary> text containing characters which are escaped in XML (&lt; &gt; &amp; quotes) </summary>
		public const int ESCAPED_CDATA = 8;

		/// <summary> end of the serialized document </summary>
		public const int EOF = 41;
	}
}
