/*
 * checks that numbers are spelled in lowercase words without "and", that zero groups are skipped,
 * and that a negative number gives an empty string.
 */
using ibex4.utils;
using Xunit;

namespace ibex4.Tests.utils
{
	public class NumberFormatTests
	{
		[Fact]
		public void EnglishNumeralsSpellsThousandsHundredsAndTens()
		{
			Assert.Equal("one thousand two hundred thirty four", EnglishNumerals.convert(1234));
			Assert.Equal("two million five", EnglishNumerals.convert(2000005));
			Assert.Equal("", EnglishNumerals.convert(-3));
		}
	}
}
