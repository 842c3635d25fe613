using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using ibex4.collections;
using ibex4.constants;
using ibex4.fontdatabase;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.Tests.helpers;
using ibex4.xml;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>properties: shorthands, font-family lists, conditional border widths, enumerations</summary>
	public class PropertyTests
	{
		/// <summary>a block whose attributes are read into properties as the reader does it</summary>
		private static FOBlock block(params string[] attrs)
		{
			FontFinder finder = new FontFinder();
			finder.init();
			RenderingContext rc = new FODocumentImpl_PDF(finder).getRC();
			FOBlock b = new FOBlock(rc);
			ExtendedMap<string, string> map = new ExtendedMap<string, string>();
			for (int i = 0; i < attrs.Length; i += 2)
			{
				// attrs alternate name and value; an odd count throws here
				map[attrs[i]] = attrs[i + 1];
			}
			b.createProperties(new XMLContext(), map);
			return b;
		}

		private static int mps(FOBlock b, short id)
		{
			// lengths come back in thousandths of a point: 10pt is 10000
			return b.get(id).getMps(b);
		}

		[Fact]
		public void MarginShorthandSetsItsFourSidesAndASideAttributeWins()
		{
			// three values give top, then right and left, then bottom
			FOBlock b = block("margin", "10pt 20pt 30pt");
			Assert.Equal(10000, mps(b, Ids.MARGIN_TOP));
			Assert.Equal(20000, mps(b, Ids.MARGIN_RIGHT));
			Assert.Equal(30000, mps(b, Ids.MARGIN_BOTTOM));
			Assert.Equal(20000, mps(b, Ids.MARGIN_LEFT));

			// a side given on its own beats the shorthand, whatever the order of the attributes
			FOBlock c = block("margin-left", "5pt", "margin", "1in");
			Assert.Equal(5000, mps(c, Ids.MARGIN_LEFT));
			// 1in is 72pt, so 72000
			Assert.Equal(72000, mps(c, Ids.MARGIN_TOP));
			Assert.Equal(72000, mps(c, Ids.MARGIN_RIGHT));
		}

		[Fact]
		public void FontShorthandSetsFamilyAndLineHeightOfItsOwnBlockOnly()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block font=\"12pt/30pt Times\">First</fo:block><fo:block>Second</fo:block><fo:block>Third</fo:block>"));
			string content = pdf.pageContents()[0];
			Assert.Contains("/Times-Roman 12 Tf", content);
			// the block with the shorthand is 30pt high; the blocks after it keep the normal 1.2 x 12pt
			MatchCollection tops = Regex.Matches(content, @"1 0 0 1 [-\d.]+ ([-\d.]+) cm BT");
			Assert.Equal(3, tops.Count);
			// 30pt from the shorthand for the first line, then 1.2 x 12 = 14.4 once the shorthand
			// no longer applies
			Assert.Equal(30, top(tops, 0) - top(tops, 1), 2);
			Assert.Equal(14.4, top(tops, 1) - top(tops, 2), 2);
		}

		private static double top(MatchCollection tops, int i)
		{
			return double.Parse(tops[i].Groups[1].Value, CultureInfo.InvariantCulture);
		}

		[Fact]
		public void LengthExpressionsFollowPrecedenceAndUnits()
		{
			// times before minus and plus, which go left to right; also with a unary minus under the times
			Assert.Equal(5000, mps(block("margin-left", "10pt - 2pt * 3 + 1pt"), Ids.MARGIN_LEFT));
			// 2 x -3 + 10 = 4pt
			Assert.Equal(4000, mps(block("margin-left", "2 * -3pt + 10pt"), Ids.MARGIN_LEFT));
			// a pica is 12 points
			Assert.Equal(13000, mps(block("margin-left", "1pc + 1pt"), Ids.MARGIN_LEFT));
			// a value that is neither a length nor a number falls back to zero
			Assert.Equal(0, mps(block("margin-left", "abc"), Ids.MARGIN_LEFT));
		}

		[Fact]
		public void FontFamilyListGivesEachCharacterTheFirstFamilyThatHasIt()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block font-family=\" 'Courier' , Symbol\">ab &#x3B1;&#x3B2; cd</fo:block>"));
			Assert.Contains("/BaseFont /Courier", pdf.raw);
			Assert.Contains("/BaseFont /Symbol", pdf.raw);
			Assert.DoesNotContain("/BaseFont /Helvetica", pdf.raw);
			// Latin letters in the first family, the Greek ones (not in Courier) in the second
			string content = string.Join(" ", pdf.pageContents());
			// [^/]* keeps each piece between two font settings, so the order Courier, Symbol,
			// Courier is enforced
			Assert.Matches(@"/Courier 12 Tf[^/]*\(ab\)[^/]*/Symbol 12 Tf[^/]*/Courier 12 Tf[^/]*\(cd\)", content);
		}

		[Fact]
		public void BorderWidthKeepsItsConditionality()
		{
			FOBlock b = block("border-before-width", "3pt", "border-before-width.conditionality", "retain",
				"border-after-width", "thin",
				"border-start-width", "2pt", "border-start-width.conditionality", "discard");
			Assert.Equal(3000, mps(b, Ids.BORDER_BEFORE_WIDTH));
			Assert.True(b.getRetainBeforeBorderOnSplit());
			// thin is 1pt; conditionality not given is discard
			Assert.Equal(1000, mps(b, Ids.BORDER_AFTER_WIDTH));
			Assert.False(b.getRetainAfterBorderOnSplit());
			Assert.Equal(2000, mps(b, Ids.BORDER_START_WIDTH));
			Assert.False(b.getRetainStartBorderOnSplit());
			// the conditionality is kept as a component of the width property itself
			Assert.Equal("retain", b.get(Ids.BORDER_BEFORE_WIDTH).get(Ids.CONDITIONALITY).getString(b));
		}

		[Fact]
		public void EnumerationWithABadValueIsReportedAndKeepsItsInitialValue()
		{
			List<LogRecord> log = LogCapture.start();
			// display-align is valid, so one bad enumeration must not spoil the other properties
			// of the block
			FOBlock bad = block("font-style", "slanty", "display-align", "after");
			Assert.Equal("normal", bad.get(Ids.FONT_STYLE).getString(bad));
			Assert.Equal("after", bad.get(Ids.DISPLAY_ALIGN).getString(bad));
			Assert.True(LogCapture.logged(log, Level.WARNING, "slanty"));
			Assert.False(LogCapture.logged(log, Level.WARNING, "display-align"));
			FOBlock good = block("font-style", "italic");
			Assert.Equal("italic", good.get(Ids.FONT_STYLE).getString(good));
		}
	}
}
