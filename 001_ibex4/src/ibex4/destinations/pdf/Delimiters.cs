/*
 * Holds the opening and closing string delimiters: angle brackets for the Unicode form and
 * parentheses for the non-Unicode form.
 */
using ibex4.formattingobjects;
using ibex4.renderer;

namespace ibex4.destinations.pdf {
	internal class Delimiters { 

		public const string START_DELIMITER_UNICODE = "<";
		public const string START_DELIMITER_NON_UNICODE =  "(";
		public const string END_DELIMITER_UNICODE = ">";
		public const string END_DELIMITER_NON_UNICODE =  ")";

	}

}
