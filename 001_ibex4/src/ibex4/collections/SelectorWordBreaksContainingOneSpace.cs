using System;

using ibex4.formattingobjects.inline;

namespace ibex4.collections
{
	/// <summary>
	/// Selects the word breaks of a line that hold exactly one letter, a space: the
	/// inter-word spaces whose width a line may reduce.
	/// </summary>
	internal class SelectorWordBreaksContainingOneSpace : ListSelector
	{
		public SelectorWordBreaksContainingOneSpace()
		{
		}

		public override bool include_in_subset(object test)
		{
			PCDATA_WordBreak word_break = test as PCDATA_WordBreak;
			if (word_break == null || word_break.getLetterCount() != 1)
				return false;

			Letter letter = word_break.first();
			return letter != null && letter.code_point == ' ';
		}
	}
}
