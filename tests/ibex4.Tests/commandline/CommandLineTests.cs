/*
 * Each test formats files in a fresh folder through the program's own Main, using Cli to write the
 * inputs, run the arguments and read back the PDF. The tests judge each job only by its visible
 * results: the console text, a log file, an FO file or the PDF's text. They share the "command
 * line" collection, so they never run alongside other tests that touch the same static options,
 * console, logger or current directory. Each run starts from Main's initial options, so an option
 * given in one run does not carry into the next.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.commandline
{
	/// <summary>
	/// The jobs the command-line program offers besides `ibex in.fo out.pdf`, run through its Main.
	/// </summary>
	[Collection("command line")]
	public class CommandLineTests
	{
		/// <summary>
		/// Every stylesheet string starts with this head, which declares the xsl and fo prefixes,
		/// and must close itself with &lt;/xsl:stylesheet&gt;.
		/// </summary>
		const string XSL_HEAD = "<?xml version=\"1.0\"?><xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:fo=\"http://www.w3.org/1999/XSL/Format\">";

		static string fo(string flow)
		{
			return Pdf.document(flow);
		}

		/// <summary>an XML file and a stylesheet in xsl/ that includes xsl/inc.xsl, which reads xsl/other.xml through document()</summary>
		static void writeTransformInputs(Cli cli)
		{
			// main.xsl prints "title to who-key1", whose parameters default to 'nobody' and
			// 'none'. inc.xsl adds a block that reads other.xml through document(). other.xml sits
			// in xsl/ beside the stylesheet that calls document(), not beside in.xml.
			cli.write("in.xml", "<doc><title>Hello XML</title></doc>");
			cli.write("xsl/other.xml", "<extra>From document</extra>");
			cli.write("xsl/inc.xsl", XSL_HEAD + "<xsl:template name=\"extra\"><fo:block>Included <xsl:value-of select=\"document('other.xml')/extra\"/></fo:block></xsl:template></xsl:stylesheet>");
			cli.write("xsl/main.xsl", XSL_HEAD + "<xsl:include href=\"inc.xsl\"/><xsl:param name=\"who\" select=\"'nobody'\"/><xsl:param name=\"key1\" select=\"'none'\"/>"
				+ "<xsl:template match=\"/\"><fo:root><fo:layout-master-set><fo:simple-page-master master-name=\"p\"><fo:region-body/></fo:simple-page-master></fo:layout-master-set>"
				+ "<fo:page-sequence master-reference=\"p\"><fo:flow flow-name=\"xsl-region-body\"><fo:block><xsl:value-of select=\"doc/title\"/> to <xsl:value-of select=\"concat($who, '-', $key1)\"/></fo:block>"
				+ "<xsl:call-template name=\"extra\"/></fo:flow></fo:page-sequence></fo:root></xsl:template></xsl:stylesheet>");
		}

		[Fact]
		public void XslTransformsTheXmlWithIncludesDocumentAndParametersThenFormatsIt()
		{
			using (Cli cli = new Cli())
			{
				writeTransformInputs(cli);

				// -xsl takes the stylesheet, then the XML, then the PDF; name=value arguments
				// after them become parameters. who=World is set and key1 keeps its default, so
				// the text reads "Hello XML to World-none".
				cli.run("-xsl", cli.path("xsl/main.xsl"), cli.path("in.xml"), cli.path("out.pdf"), "who=World");
				Pdf result = cli.pdf("out.pdf");
				Assert.Contains("Hello XML to World-none", result.text());
				Assert.Contains("Included From document", result.text());

				// -hashtable hands the transform the test table {key1=value1} in place of the name=value parameters
				cli.run("-hashtable", "-xsl", cli.path("xsl/main.xsl"), cli.path("in.xml"), cli.path("table.pdf"), "who=World");
				// who is left at 'nobody' even though who=World is still given, and key1 is
				// "value1" from the table.
				Assert.Contains("Hello XML to nobody-value1", cli.pdf("table.pdf").text());
			}
		}

		[Fact]
		public void XslBaseUrisTellWhereRelativeDocumentsAreFound()
		{
			using (Cli cli = new Cli())
			{
				cli.write("data/in.xml", "<doc/>");
				cli.write("elsewhere/other.xml", "<extra>Found elsewhere</extra>");
				cli.write("xsl/main.xsl", XSL_HEAD + "<xsl:template match=\"/\"><fo:root><fo:layout-master-set><fo:simple-page-master master-name=\"p\"><fo:region-body/></fo:simple-page-master></fo:layout-master-set>"
					+ "<fo:page-sequence master-reference=\"p\"><fo:flow flow-name=\"xsl-region-body\"><fo:block><xsl:value-of select=\"document('other.xml')/extra\"/></fo:block></fo:flow></fo:page-sequence></fo:root></xsl:template></xsl:stylesheet>");
				// The trailing slash makes "elsewhere" a folder in URI resolution. Without it,
				// other.xml would replace the last segment and resolve in the parent folder.
				string elsewhere = cli.path("elsewhere") + "/";
				string[] files = { cli.path("xsl/main.xsl"), cli.path("data/in.xml") };

				// With no base option, other.xml is found neither beside in.xml nor beside
				// main.xsl, so the load error appears in the output.
				string lost = cli.run("-xsl", files[0], files[1], cli.path("none.pdf"));
				Assert.Contains("error occurred while loading document 'other.xml'", lost);

				// Each option is given alone in its own run, so each of the four is shown to
				// redirect document() on its own.
				foreach (string option in new[] { "-baseuri-xsl", "-baseuri-xml", "-document-base-uri-xml", "-document-base-uri-xsl" })
				{
					string output = cli.path(option + ".pdf");
					cli.run(option, elsewhere, "-xsl", files[0], files[1], output);
					Assert.Equal("Found elsewhere", cli.pdf(Path.GetFileName(output)).text());
				}
			}
		}

		[Fact]
		public void TransformWritesTheFoFileAndABadParameterPrintsTheUsage()
		{
			using (Cli cli = new Cli())
			{
				writeTransformInputs(cli);

				// The order here is the XML first and then the stylesheet, the reverse of -xsl.
				// The result is an FO file, and no PDF is made.
				cli.run("-transform", cli.path("in.xml"), cli.path("xsl/main.xsl"), cli.path("out.fo"), "who=T", "key1=K");
				XmlDocument written = new XmlDocument();
				written.Load(cli.path("out.fo"));
				Assert.Equal("root", written.DocumentElement.LocalName);
				Assert.Contains("Hello XML to T-K", written.InnerText);
				Assert.Contains("Included From document", written.InnerText);
				Assert.False(File.Exists(cli.path("out.pdf")));

				// after another option the file names and parameters are read from after -transform
				cli.run("-quiet", "-transform", cli.path("in.xml"), cli.path("xsl/main.xsl"), cli.path("later.fo"), "who=Q");
				XmlDocument later = new XmlDocument();
				later.Load(cli.path("later.fo"));
				Assert.Contains("Hello XML to Q-none", later.InnerText);
				// With only two file names after -transform there is no output file, so the usage
				// text is printed.
				Assert.Contains("[options] fo-file [pdf-file]", cli.run("-quiet", "-transform", cli.path("in.xml"), cli.path("xsl/main.xsl")));

				// "whoT" has no '=', so it is not read as a parameter; the usage text is printed
				// and bad.fo is never written.
				string usage = cli.run("-transform", cli.path("in.xml"), cli.path("xsl/main.xsl"), cli.path("bad.fo"), "whoT");
				Assert.Contains("[options] fo-file [pdf-file]", usage);
				Assert.False(File.Exists(cli.path("bad.fo")));
			}
		}

		[Fact]
		public void FontsListsTheBuiltinsAndTheMachinesTrueTypeFontsAsAnFoDocument()
		{
			using (Cli cli = new Cli())
			{
				string all = cli.run("-fonts");
				// The listing is printed among other console text. These two cuts keep the span
				// from "<fo:root" to the end of "</fo:root>", and LoadXml then proves that span is
				// well-formed XML.
				string list = all.Substring(all.IndexOf("<fo:root"));
				list = list.Substring(0, list.IndexOf("</fo:root>") + "</fo:root>".Length);
				XmlDocument document = new XmlDocument();
				document.LoadXml(list);
				Assert.Contains(">helvetica<fo:block/>", list);
				Assert.Contains(">dejavu sans<fo:block/>", list);
				// This needs the DejaVu fonts installed at the standard Linux path.
				Assert.Contains("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", list);

				// A second argument filters the list by name, so the built-in helvetica drops out.
				string matching = cli.run("-fonts", "dejavu");
				Assert.Contains("fonts matching pattern 'dejavu'", matching);
				Assert.Contains(">dejavu sans<fo:block/>", matching);
				Assert.DoesNotContain(">helvetica<fo:block/>", matching);
			}
		}

		[Fact]
		public void SvgWritesTestPdfWithTheDrawing()
		{
			using (Cli cli = new Cli())
			{
				cli.write("pic.svg", "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"200\" height=\"100\"><rect x=\"10\" y=\"10\" width=\"80\" height=\"60\" fill=\"red\"/><circle cx=\"150\" cy=\"50\" r=\"30\" fill=\"blue\"/></svg>");
				// -svg reads the drawing and always writes test.pdf in the current folder, which
				// during run is the Cli folder.
				cli.run("-svg", "pic.svg");
				Pdf result = cli.pdf("test.pdf");
				Assert.Equal(1, result.pageCount());
				string drawing = null;
				foreach (string s in result.streams())
				{
					// The drawing's stream is the one holding both a fill colour (" rg") and a
					// Bézier curve (" c ") from the circle. Assert.Null fails if a second stream
					// matches.
					if (s.Contains(" rg") && s.Contains(" c "))
					{
						Assert.Null(drawing);
						drawing = s;
					}
				}
				// The rectangle's red fill comes out as 1 0 0 and the circle's blue as 0 0 1.
				Assert.Contains("1 0 0 rg", drawing);
				Assert.Contains("0 0 1 rg", drawing);
			}
		}

		[Fact]
		public void ListFormatsEveryTestEntryOfTheListFile()
		{
			using (Cli cli = new Cli())
			{
				cli.write("a.fo", fo("<fo:block>First listed</fo:block>"));
				cli.write("sub/b.fo", fo("<fo:block>Second listed</fo:block>"));
				// Entries name files without extension: "a" resolves in the run folder, and the
				// second is an absolute path into sub/.
				cli.write("list.xml", "<tests><all><test file=\"a\"/><test file=\"" + cli.path("sub/b") + "\"/></all><other><test file=\"c\"/></other></tests>");
				cli.run("-list", "list.xml");
				// Each PDF is written beside its .fo file under the same name.
				Assert.Equal("First listed", cli.pdf("a.pdf").text());
				Assert.Equal("Second listed", cli.pdf("sub/b.pdf").text());
			}
		}

		[Fact]
		public void StreamsRepeatsAndFileNamesMakeTheSamePdf()
		{
			using (Cli cli = new Cli())
			{
				cli.write("in.fo", fo("<fo:block>Hello from FO</fo:block>"));
				cli.write("sub/doc.fo", fo("<fo:block>In a subfolder</fo:block>"));
				cli.write("sub/data.xml", fo("<fo:block>Named xml</fo:block>"));

				cli.run("-streams", "in.fo", "streams.pdf");
				Assert.Equal("Hello from FO", cli.pdf("streams.pdf").text());

				// -number 3 formats the same file three times and logs "in.fo->repeated.pdf" once
				// per pass, then prints the average.
				string repeated = cli.run("-number", "3", "in.fo", "repeated.pdf");
				Assert.Equal(3, Regex.Matches(repeated, "in.fo->repeated.pdf").Count);
				int average = int.Parse(Regex.Match(repeated, @"average generate ms = (\d+)").Groups[1].Value);
				// An average of 0 would mean the time was never measured.
				Assert.True(average > 0, "the average time is not measured");

				// one file name: without extension x.fo is taken, x.xml is named x.pdf; -current sets the folder
				cli.run("-current", cli.path("sub"), "doc");
				// "doc" without an extension is resolved as sub/doc.fo, because -current changed
				// the folder.
				Assert.Equal("In a subfolder", cli.pdf("sub/doc.pdf").text());
				cli.run("-current", cli.path("sub"), "data.xml");
				Assert.Equal("Named xml", cli.pdf("sub/data.pdf").text());
			}
		}

		[Fact]
		public void ThreadsEachWriteTheirOwnNumberedPdf()
		{
			using (Cli cli = new Cli())
			{
				StringBuilder flow = new StringBuilder();
				// There are 30 blocks, and block i cites the page of block 29-i. Half the
				// citations therefore point forward to ids not yet laid out when they are met.
				for (int i = 0; i < 30; i++)
				{
					flow.Append("<fo:block id=\"b" + i + "\">Paragraph " + i + " see page <fo:page-number-citation ref-id=\"b" + (29 - i) + "\"/></fo:block>");
				}
				cli.write("in.fo", fo(flow.ToString()));
				cli.run("in.fo", "single.pdf");
				string expected = cli.pdf("single.pdf").text();
				// The single-threaded text is the reference; all 30 blocks fit on page 1.
				Assert.Contains("Paragraph 29 see page 1", expected);

				// With -mt 4, the four runs write many0.pdf to many3.pdf instead of many.pdf. Each
				// must have the same text as the single run.
				cli.run("-mt", "4", "in.fo", "many.pdf");
				Assert.False(File.Exists(cli.path("many.pdf")));
				for (int k = 0; k < 4; k++)
				{
					Assert.Equal(expected, cli.pdf("many" + k + ".pdf").text());
				}
			}
		}

		[Fact]
		public void LoggingGoesToTheLogFileAtTheLevelAsked()
		{
			using (Cli cli = new Cli())
			{
				cli.write("in.fo", fo("<fo:block id=\"t\">Target</fo:block><fo:block id=\"u\" space-before=\"72pt\" margin-left=\"36pt\">Second block</fo:block>"));

				// -quiet keeps the INFO line off the console while -logfile still writes it to
				// info.log.
				string quiet = cli.run("-quiet", "-logfile", "info.log", "in.fo", "info.pdf");
				string info = File.ReadAllText(cli.path("info.log"));
				Assert.Contains("INFO: in.fo->info.pdf", info);
				Assert.DoesNotContain("in.fo->info.pdf", quiet);

				cli.run("-level", "severe", "-logfile", "severe.log", "in.fo", "severe.pdf");
				// At level severe, no INFO lines reach the log.
				Assert.DoesNotContain("INFO:", File.ReadAllText(cli.path("severe.log")));

				cli.run("-level", "severe", "-echo", "-logfile", "echo.log", "in.fo", "echo.pdf");
				// Even at level severe, -echo still puts the "in.fo->echo.pdf" line into the log.
				Assert.Contains("in.fo->echo.pdf", File.ReadAllText(cli.path("echo.log")));

				cli.run("-quiet", "-logxy", "-logfile", "xy.log", "in.fo", "xy.pdf");
				// one line for each id, at its block's place: the lines and words of the block do not log it again
				string xy = File.ReadAllText(cli.path("xy.log"));
				Assert.Equal(2, Regex.Matches(xy, "element id=").Count);
				Assert.Contains("element id=\"t\" page=\"1\" x=\"0\" y=\"0\"", xy);
				// The values are in thousandths of a point: 36000 is the 36pt margin-left. 86400
				// is 72000 of space-before plus 14400 taken by the Target block above.
				Assert.Contains("element id=\"u\" page=\"1\" x=\"36000\" y=\"86400\"", xy);
			}
		}

		[Fact]
		public void StackdumpShowsTheWholeExceptionAndLogoverflowFormats()
		{
			using (Cli cli = new Cli())
			{
				// Without -stackdump only the exception's message is shown, not its type.
				string plain = cli.run("missing.fo", "out.pdf");
				Assert.Contains("Could not find file", plain);
				Assert.DoesNotContain("FileNotFoundException", plain);

				// With -stackdump the full exception type and the ibex4 stack frames are printed.
				string dumped = cli.run("-stackdump", "missing.fo", "out.pdf");
				Assert.Contains("System.IO.FileNotFoundException", dumped);
				Assert.Contains(" at ibex4.", dumped);

				// The string ends at "ibex:overflow-normalize-ref=", so each use appends the
				// quoted id and closes the attribute.
				string warn = " xmlns:ibex=\"http://www.xmlpdf.com/2003/ibex/Format\" ibex:warning-on-overflow=\"true\" ibex:overflow-normalize-ref=";
				// Ten lines cannot fit the 15mm "tall" block, so it overflows. The single line of
				// the 2cm "fits" block does not.
				cli.write("in.fo", fo("<fo:block id=\"tall\" height=\"15mm\"" + warn + "\"tall\">" + Pdf.numbered("<fo:block>Overflow line ", 0, 10, "</fo:block>") + "</fo:block>"
					+ "<fo:block id=\"fits\" height=\"2cm\"" + warn + "\"fits\">Fits</fo:block>"));
				string overflow = cli.run("-quiet", "-logoverflow", "-logfile", "overflow.log", "in.fo", "overflow.pdf");
				Assert.DoesNotContain("Exception", overflow);
				Assert.Contains("Overflow line 9", cli.pdf("overflow.pdf").text());
				string log = File.ReadAllText(cli.path("overflow.log"));
				// The tempered pattern allows no other "id=" between id="tall" and the overflow
				// message, so the message must belong to that block.
				Assert.Matches("id=\"tall\"(?:(?!id=)[\\s\\S])*block has overflowed by", log);
				Assert.Contains("id=\"fits\"", log);
				// "fits" is logged, but no overflow message follows it before the next id.
				Assert.DoesNotMatch("id=\"fits\"(?:(?!id=)[\\s\\S])*overflowed", log);
			}
		}

		[Fact]
		public void MistakesAreReportedNotHung()
		{
			using (Cli cli = new Cli())
			{
				cli.write("in.fo", fo("<fo:block>Hello</fo:block>"));

				string unknown = cli.run("-bogus", "in.fo", "out.pdf");
				// An unknown option is reported and skipped, and formatting still goes on.
				Assert.Contains("ignoring invalid argument -bogus", unknown);
				Assert.Equal("Hello", cli.pdf("out.pdf").text());

				// Each of these options needs a value. Put last, it has none, so the usage text
				// comes out instead of a hang or an exception.
				foreach (string option in new[] { "-maxpages", "-level", "-logfile", "-xsl", "-pdf-version" })
				{
					string usage = cli.run("in.fo", option);
					Assert.Contains("[options] fo-file [pdf-file]", usage);
				}

				Assert.Contains("Could not find file", cli.run("nothere.fo", "nothere.pdf"));
				Assert.Contains("Could not find file", cli.run("-xsl", "nothere.xsl", "in.fo", "x.pdf"));
			}
		}
	}
}
