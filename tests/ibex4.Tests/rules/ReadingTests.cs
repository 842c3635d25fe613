using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ibex4.bidi;
using ibex4.constants;
using ibex4.fontdatabase;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logical;
using ibex4.reading;
using ibex4.reading.masterset;
using ibex4.reading.root;
using ibex4.renderer;
using ibex4.Tests.helpers;
using ibex4.xml;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>reading FO into the intermediate format and the FO tree, text and bidi</summary>
	public class ReadingTests
	{
		/// <summary>
		/// {0} takes extra attributes of the page master; the x: attribute and element are foreign;
		/// region-before has no region-name, so it takes the default
		/// </summary>
		internal const string MasterSetFO = "<?xml version=\"1.0\"?><fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\" xmlns:x=\"urn:x\">"
			+ "<fo:layout-master-set><fo:simple-page-master master-name=\"p\" page-width=\"100mm\" page-height=\"150mm\" x:note=\"n\" {0}>"
			+ "<fo:region-body region-name=\"body\"/><fo:region-before extent=\"10mm\"/></fo:simple-page-master></fo:layout-master-set>"
			+ "<fo:page-sequence master-reference=\"p\"><fo:flow flow-name=\"xsl-region-body\"><fo:block id=\"b1\">a &lt; b</fo:block>"
			+ "<x:thing>t</x:thing></fo:flow></fo:page-sequence></fo:root>";

		/// <summary>a document whose FO has been read into the intermediate format, as generate does first</summary>
		internal static RenderingContext read(string fo)
		{
			FontFinder finder = new FontFinder();
			finder.init();
			FODocumentImpl_PDF doc = new FODocumentImpl_PDF(finder);
			RenderingContext rc = doc.getRC();
			// only reads the FO into the intermediate format; no layout is done
			new IntermediateFormatCreator(doc, new MemoryStream(Encoding.UTF8.GetBytes(fo))).readXMLIntoIntermediateForm(rc);
			return rc;
		}

		/// <summary>the simple page master of the FO, read by the document-level readers</summary>
		internal static FOSimplePageMaster readMaster(string masterAttributes)
		{
			RenderingContext rc = read(string.Format(MasterSetFO, masterAttributes));
			try
			{
				new RootReader().create(rc);
				// the master-set reader runs after the root reader
				new MasterSetReader().create(rc);
				return (FOSimplePageMaster)rc.getLayoutMasterSet().getPageMasters()["p"];
			}
			finally
			{
				// the intermediate format lives in a temp file, removed even when reading fails
				rc.getIntermediateFormat().deleteTempFile();
			}
		}

		[Fact]
		public void EventsWrittenToTheIntermediateFormatReadBackThroughTheIterator()
		{
			RenderingContext rc = read(string.Format(MasterSetFO, ""));
			IntermediateFormat iform = rc.getIntermediateFormat();
			IFIterator it = iform.getRootIterator();
			List<string> events = new List<string>();
			try
			{
				while (it.read())
				{
					switch (it.getType())
					{
						case node_type.start_element:
							string attrs = "";
							if (it.getAttributes() != null)
							{
								List<string> pairs = new List<string>();
								foreach (KeyValuePair<string, string> kv in it.getAttributes())
								{
									pairs.Add(kv.Key + "=" + kv.Value);
								}
								// ordinal sort so the event text does not depend on the order the
								// attributes come back in
								pairs.Sort(System.StringComparer.Ordinal);
								attrs = string.Join(",", pairs);
							}
							events.Add("<" + it.getName() + (attrs.Length > 0 ? " " + attrs : ""));
							break;
						case node_type.end_element:
							events.Add("/" + it.getName());
							break;
						case node_type.characters:
							events.Add("'" + it.getCharacters() + "'");
							break;
					}
				}
			}
			finally
			{
				// the iterator is closed before its file is deleted
				it.close();
				iform.deleteTempFile();
			}
			string all = string.Join(" ", events);
			// FO elements and properties travel as ids, the others as strings; escaped text and plain text both come back
			Assert.Contains("<simple-page-master master-name=p,page-height=150mm,page-width=100mm,x:note=n", all);
			Assert.Contains("<region-body region-name=body /region-body", all);
			Assert.Contains("<block id=b1 'a < b' /block", all);
			Assert.Contains("<thing 't' /thing", all);
			// the root iterator halts at the end of fo:root: every other element is closed
			Assert.StartsWith("<root", all);
			Assert.EndsWith("/page-sequence", all);
			// every start element but root has a matching close, so closes = starts - 1
			Assert.Equal(Regex.Matches(all, @"(^| )<\w").Count - 1, Regex.Matches(all, " /").Count);
		}

		[Fact]
		public void MasterSetIsReadIntoItsPageMastersAndRegions()
		{
			FOSimplePageMaster master = readMaster("");
			Assert.Equal("p", master.getName());
			Assert.True(master.getContainsRegion("body"));
			// the unnamed region-before is found by its default name
			Assert.True(master.getContainsRegion("xsl-region-before"));
			Assert.False(master.getContainsRegion("xsl-region-after"));
			Assert.Equal(1, master.getBodyRegionTemplates().size());
		}

		private static BidiType[] types(string text)
		{
			BidiTypeResolver resolver = new BidiTypeResolver();
			BidiType[] result = new BidiType[text.Length];
			for (int i = 0; i < text.Length; i++)
			{
				result[i] = resolver.getType(text[i]);
			}
			return result;
		}

		private static string visual(string text, int level)
		{
			// level 0 is left to right, 1 right to left, -1 takes the direction of the first
			// strong character
			BidiReferenceAlgorithm bidi = new BidiReferenceAlgorithm(types(text), level);
			bidi.runAlgorithm();
			// the whole text as one line
			int[] order = bidi.getReordering(new int[] { text.Length });
			StringBuilder sb = new StringBuilder();
			foreach (int i in order)
			{
				// mirrored characters (brackets) are swapped where the resolved direction is right
				// to left
				sb.Append((char)bidi.mirror(bidi.getResultTypes(), i, text[i]));
			}
			return sb.ToString();
		}

		[Fact]
		public void RightToLeftRunIsReorderedInsideALeftToRightLine()
		{
			// Hebrew alef, bet, gimel
			Assert.Equal("abc \u05D2\u05D1\u05D0 def", visual("abc \u05D0\u05D1\u05D2 def", 0));
			// a paragraph whose first strong character is right-to-left runs right to left
			BidiReferenceAlgorithm auto = new BidiReferenceAlgorithm(types("\u05D0 a"), -1);
			auto.runAlgorithm();
			// alef and the space at level 1, the Latin a raised to level 2
			Assert.Equal(new[] { 1, 1, 2 }, auto.getLevels(new[] { 3 }));
		}

		[Fact]
		public void MixedLineKeepsNumbersAndLatinLeftToRightInsideARightToLeftParagraph()
		{
			// logical: alef bet, space, 123, space, cd; shown from the left: cd, 123, bet alef
			Assert.Equal("cd 123 \u05D1\u05D0", visual("\u05D0\u05D1 123 cd", 1));
			BidiReferenceAlgorithm bidi = new BidiReferenceAlgorithm(types("\u05D0 12"), 1);
			bidi.runAlgorithm();
			// the digits sit at level 2, one above the right-to-left paragraph
			Assert.Equal(new[] { 1, 1, 2, 2 }, bidi.getLevels(new[] { 4 }));
			// brackets between right-to-left letters are mirrored
			Assert.Equal("(\u05D1)\u05D0", visual("\u05D0(\u05D1)", 1));
		}

		[Fact]
		public void WhiteSpaceIsCollapsedAndLinefeedsTreatedAsTheBlockSays()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document(
				"<fo:block>  alpha\n    beta   gamma  </fo:block>"
				+ "<fo:block linefeed-treatment=\"preserve\">one\ntwo</fo:block>"
				+ "<fo:block white-space-collapse=\"false\">x   y</fo:block>"
				+ "<fo:block white-space-treatment=\"preserve\" white-space-collapse=\"false\" linefeed-treatment=\"treat-as-space\">p  \nq</fo:block>"));
			List<string> lines = new List<string>();
			foreach (string content in pdf.pageContents())
			{
				foreach (Match m in Regex.Matches(content, @"\[(.*?)\]\s*TJ"))
				{
					lines.Add(m.Groups[1].Value);
				}
			}
			Assert.Equal(5, lines.Count);
			Assert.Equal("alpha beta gamma", Pdf.textOf("[" + lines[0] + "] TJ"));
			// one space between the words, none before or after
			Assert.Equal(2, Regex.Matches(lines[0], @"-278\b").Count);
			Assert.Equal("one", Pdf.textOf("[" + lines[1] + "] TJ"));
			Assert.Equal("two", Pdf.textOf("[" + lines[2] + "] TJ"));
			// three spaces (278 each in Helvetica) kept
			Assert.Matches(@"\(x\)\s*-834\s*\(y\)", lines[3]);
			// two spaces and the linefeed turned into a third
			Assert.Matches(@"\(p\)\s*-834\s*\(q\)", lines[4]);

			// a space character that would start a line is left out, unless suppress-at-line-break retains it
			Pdf characters = Pdf.fromFO(Pdf.document(
				"<fo:block white-space-treatment=\"ignore\"><fo:character character=\" \"/>lead</fo:block>"
				+ "<fo:block white-space-treatment=\"ignore\"><fo:character character=\" \" suppress-at-line-break=\"retain\"/>kept</fo:block>"));
			MatchCollection runs = Regex.Matches(characters.pageContents()[0], @"\[(.*?)\]\s*TJ");
			Assert.Equal(2, runs.Count);
			Assert.Equal("lead", Pdf.textOf(runs[0].Value));
			// the run opens with "(l", so no space was kept before lead
			Assert.StartsWith("(l", runs[0].Groups[1].Value);
			Assert.StartsWith("( )", runs[1].Groups[1].Value);
		}
	}
}
