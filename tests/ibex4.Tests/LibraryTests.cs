using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using ibex4.fontdatabase;
using ibex4.logging;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests
{
	/// <summary>
	/// The public calls of FODocument, as a program that uses the library makes them.
	/// </summary>
	public class LibraryTests : IDisposable
	{
		static readonly string DATA = Path.Combine(AppContext.BaseDirectory, "data");
		const string FONTS = "/usr/share/fonts/truetype/dejavu";
		const string XSL_HEAD = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns:fo=\"http://www.w3.org/1999/XSL/Format\">";

		static readonly List<string> dirs = new List<string>();

		static string tempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ibex-lib-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			lock (dirs)
			{
				dirs.Add(dir);
			}
			return dir;
		}

		public void Dispose()
		{
			lock (dirs)
			{
				foreach (string dir in dirs)
				{
					Directory.Delete(dir, true);
				}
				dirs.Clear();
			}
		}

		static MemoryStream utf8(string s)
		{
			return new MemoryStream(Encoding.UTF8.GetBytes(s));
		}

		/// <summary>an XSL that makes one block per item of the XML</summary>
		static string xsl()
		{
			return XSL_HEAD + "<xsl:template match=\"/\">"
				+ Pdf.document("<xsl:for-each select=\"//item\"><fo:block><xsl:value-of select=\".\"/></fo:block></xsl:for-each>").Replace("<?xml version=\"1.0\"?>", "")
				+ "</xsl:template></xsl:stylesheet>";
		}

		/// <summary>a stream that remembers whether it was closed</summary>
		class WatchedStream : MemoryStream
		{
			public bool closed;
			protected override void Dispose(bool disposing)
			{
				closed = true;
				base.Dispose(disposing);
			}
		}

		[Fact]
		public void FileNamesGiveAPdfFileAndItsPageCount()
		{
			string dir = tempDir();
			string fo = Path.Combine(dir, "in.fo"), pdf = Path.Combine(dir, "out.pdf");
			File.WriteAllText(fo, Pdf.document("<fo:block>one</fo:block><fo:block break-before=\"page\">two</fo:block><fo:block break-before=\"page\">three</fo:block>"));
			FODocument doc = new FODocument();
			doc.generate(fo, pdf);
			Pdf result = new Pdf(File.ReadAllBytes(pdf));
			Assert.Equal(3, result.pageCount());
			Assert.Equal(3, doc.getPageCount());
			Assert.False(doc.getLayoutFailed());
			Assert.Contains("three", result.text());

			// no PDF file name: nothing is written, the pages are still counted
			File.Delete(pdf);
			doc = new FODocument();
			doc.generate(fo, null);
			Assert.Equal(3, doc.getPageCount());
			Assert.False(File.Exists(pdf));
		}

		[Fact]
		public void StreamsCloseTheOutputOnlyWhenAsked()
		{
			string fo = Pdf.document("<fo:block>streamed</fo:block>");
			WatchedStream closedOut = new WatchedStream();
			new FODocument().generate(utf8(fo), closedOut);
			Assert.True(closedOut.closed);
			Assert.StartsWith("%PDF-", Encoding.Latin1.GetString(closedOut.ToArray()));

			WatchedStream openOut = new WatchedStream();
			new FODocument().generate(utf8(fo), openOut, false);
			Assert.False(openOut.closed);
			Assert.Contains("streamed", new Pdf(openOut.ToArray()).text());
		}

		[Fact]
		public void XmlAndXslStreamsGiveAPdf()
		{
			string xml = "<list><item>alpha</item><item>beta</item></list>";
			WatchedStream closedOut = new WatchedStream();
			new FODocument().generate(utf8(xml), utf8(xsl()), closedOut);
			Assert.True(closedOut.closed);
			Assert.Contains("alpha beta", new Pdf(closedOut.ToArray()).text());

			WatchedStream openOut = new WatchedStream();
			new FODocument().generate(utf8(xml), utf8(xsl()), openOut, false);
			Assert.False(openOut.closed);
			Assert.Contains("beta", new Pdf(openOut.ToArray()).text());
		}

		public class Words
		{
			public string word()
			{
				return "fromextension";
			}
		}

		[Fact]
		public void XsltParametersAndExtensionObjectsReachTheTransform()
		{
			string style = XSL_HEAD.Replace(">", " xmlns:ext=\"urn:words\">") + "<xsl:param name=\"p\"/><xsl:template match=\"/\">"
				+ Pdf.document("<fo:block><xsl:value-of select=\"$p\"/><xsl:text> </xsl:text><xsl:value-of select=\"ext:word()\"/></fo:block>").Replace("<?xml version=\"1.0\"?>", "")
				+ "</xsl:template></xsl:stylesheet>";
			Hashtable args = new Hashtable();
			args["p"] = "fromparameter";
			args["urn:words"] = new Words();

			WatchedStream closedOut = new WatchedStream();
			new FODocument().generate(utf8("<x/>"), utf8(style), closedOut, args);
			Assert.True(closedOut.closed);
			Assert.Contains("fromparameter fromextension", new Pdf(closedOut.ToArray()).text());

			WatchedStream openOut = new WatchedStream();
			new FODocument().generate(utf8("<x/>"), utf8(style), openOut, false, args);
			Assert.False(openOut.closed);
			Assert.Contains("fromparameter fromextension", new Pdf(openOut.ToArray()).text());
		}

		[Fact]
		public void NamedImagesFromStreamsAndBytes()
		{
			byte[] png = File.ReadAllBytes(Path.Combine(DATA, "red.png"));
			FODocument doc = new FODocument();
			using (FileStream file = File.OpenRead(Path.Combine(DATA, "red.png")))
			{
				doc.addNamedImage("FromStream", file);
			}
			doc.addNamedImage("frombytes", png);
			Pdf pdf = Pdf.fromFO(doc, Pdf.document(
				"<fo:block><fo:external-graphic src=\"url(data:application/ibex-image,fromstream)\"/></fo:block>"
				+ "<fo:block><fo:external-graphic src=\"url(data:application/ibex-image,FromBytes)\"/></fo:block>"));
			Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(pdf.raw, @"/Subtype\s*/Image").Count);
		}

		[Fact]
		public void Base64DataImages()
		{
			string b64 = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(DATA, "red.png")));
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block><fo:external-graphic src=\"url(data:image/png;base64," + b64 + ")\"/></fo:block>"));
			Assert.Matches(@"/Subtype\s*/Image", pdf.raw);
		}

		[Fact]
		public void FontFinderSearchPathGivesTrueTypeFonts()
		{
			FontFinder finder = new FontFinder();
			finder.addSearchPath(FONTS);
			Pdf pdf = Pdf.fromFO(new FODocument(finder), Pdf.document("<fo:block font-family=\"DejaVu Sans\">dejavu</fo:block>"));
			Assert.Matches(@"/BaseFont\s*/[A-Z]{6}\+DejaVuSans\b|/BaseFont\s*/DejaVuSans\b", pdf.raw);
		}

		[Fact]
		public void FontAliasSubstitutesAFamily()
		{
			FODocument doc = new FODocument();
			doc.setFontAlias("Courier", "MyFamily");
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block font-family=\"MyFamily\">aliased</fo:block>"));
			Assert.Contains("/BaseFont /Courier", pdf.raw);
		}

		[Fact]
		public void FontLoadedFromMemoryIsUsed()
		{
			FODocument doc = new FODocument();
			doc.loadFontFromMemory("MemFont", false, false, File.ReadAllBytes(Path.Combine(FONTS, "DejaVuSerif.ttf")));
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block font-family=\"MemFont\">in memory</fo:block>"));
			Assert.Contains("DejaVuSerif", pdf.raw);
		}

		class FontCallback : IFontCallback
		{
			public List<string> asked = new List<string>();
			public byte[] getFont(string identifier)
			{
				asked.Add(identifier);
				return File.ReadAllBytes(Path.Combine(FONTS, "DejaVuSansMono.ttf"));
			}
		}

		[Fact]
		public void NonRegistryFontIsFetchedFromTheCallback()
		{
			FODocument doc = new FODocument();
			FontCallback cb = new FontCallback();
			doc.setFontCallback(cb);
			doc.setNonRegistryFontIdentifier("CallbackFont", false, false, true, "ibex:callback:mono");
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block font-family=\"CallbackFont\">called back</fo:block>"));
			Assert.Contains("ibex:callback:mono", cb.asked);
			Assert.Contains("DejaVuSansMono", pdf.raw);
		}

		class PageFormat : IPageNumberFormatCallback
		{
			public string Format(string number_format, int page_number)
			{
				return "[" + number_format + ":" + page_number + "]";
			}
		}

		[Fact]
		public void PageNumbersAreFormattedByTheCallback()
		{
			FODocument doc = new FODocument();
			doc.setPageNumberFormatCallback(new PageFormat());
			string fo = Pdf.document("<fo:block>page <fo:page-number/></fo:block>").Replace("master-reference=\"p\"", "master-reference=\"p\" format=\"i\"");
			Pdf pdf = Pdf.fromFO(doc, fo);
			Assert.Contains("[i:1]", pdf.text());
		}

		class Progress : IProgressCallback
		{
			public List<float> reports = new List<float>();
			public void Report(float percentage_complete)
			{
				reports.Add(percentage_complete);
			}
		}

		[Fact]
		public void ProgressIsReportedUpToCompletion()
		{
			StringBuilder flow = new StringBuilder();
			for (int i = 0; i < 40; i++)
			{
				flow.Append("<fo:block break-before=\"page\">page ").Append(i).Append("</fo:block>");
			}
			FODocument doc = new FODocument();
			Progress p = new Progress();
			doc.setProgressCallback(p);
			Pdf.fromFO(doc, Pdf.document(flow.ToString()));
			Assert.NotEmpty(p.reports);
			for (int i = 1; i < p.reports.Count; i++)
			{
				Assert.True(p.reports[i] > p.reports[i - 1]);
			}
			Assert.Equal(100f, p.reports[p.reports.Count - 1]);
		}

		class TempFiles : ITemporaryFileManager
		{
			public string dir = tempDir();
			public List<string> given = new List<string>();
			public string getFileName()
			{
				string name = Path.Combine(dir, "tmp" + given.Count);
				given.Add(name);
				return name;
			}
		}

		[Fact]
		public void TemporaryFilesAreNamedByTheCallersManager()
		{
			// more forward page citations than the catalog keeps in memory: their lines go to a swap file too
			StringBuilder xml = new StringBuilder("<list>");
			for (int i = 0; i < 150; i++)
			{
				xml.Append("<item>line ").Append(i).Append("</item>");
			}
			xml.Append("</list>");
			string style = XSL_HEAD + "<xsl:template match=\"/\">"
				+ Pdf.document("<xsl:for-each select=\"//item\"><fo:block><xsl:value-of select=\".\"/> of <fo:page-number-citation ref-id=\"end\"/></fo:block></xsl:for-each><fo:block id=\"end\">end</fo:block>").Replace("<?xml version=\"1.0\"?>", "")
				+ "</xsl:template></xsl:stylesheet>";
			FODocument doc = new FODocument();
			TempFiles tf = new TempFiles();
			doc.setTemporaryFileManager(tf);
			doc.Settings.KeepFOFile = true;
			MemoryStream output = new MemoryStream();
			doc.generate(utf8(xml.ToString()), utf8(style), output, false);
			Pdf pdf = new Pdf(output.ToArray());
			int pages = pdf.pageCount();
			Assert.True(pages > 1);
			Assert.Matches("line 0 of " + pages + "\\b", pdf.text());
			Assert.Matches("line 149 of " + pages + "\\b", pdf.text());
			// the transformation result, the intermediate format and the deferred lines; only the first is kept
			Assert.Equal(3, tf.given.Count);
			Assert.Equal(new[] { tf.given[0] }, Directory.GetFiles(tf.dir));
			Assert.Contains("line 149", File.ReadAllText(tf.given[0]));
		}

		[Fact]
		public void BaseUrisResolveRelativeImagesAndIncludes()
		{
			string dir = tempDir();
			File.Copy(Path.Combine(DATA, "red.png"), Path.Combine(dir, "pic.png"));
			File.WriteAllText(Path.Combine(dir, "inc.xsl"), XSL_HEAD + "<xsl:template name=\"t\"><fo:block>included</fo:block></xsl:template></xsl:stylesheet>");

			FODocument doc = new FODocument();
			doc.setBaseURI_XML(dir + "/");
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block><fo:external-graphic src=\"url(pic.png)\"/></fo:block>"));
			Assert.Matches(@"/Subtype\s*/Image", pdf.raw);

			string style = XSL_HEAD + "<xsl:include href=\"inc.xsl\"/><xsl:template match=\"/\">"
				+ Pdf.document("<xsl:call-template name=\"t\"/>").Replace("<?xml version=\"1.0\"?>", "")
				+ "</xsl:template></xsl:stylesheet>";
			doc = new FODocument();
			doc.setBaseURI_XSL(dir + "/");
			MemoryStream output = new MemoryStream();
			doc.generate(utf8("<x/>"), utf8(style), output, false);
			Assert.Contains("included", new Pdf(output.ToArray()).text());
		}

		[Fact]
		public void NetworkCredentialsReachAnHttpServer()
		{
			byte[] png = File.ReadAllBytes(Path.Combine(DATA, "red.png"));
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			string prefix = "http://127.0.0.1:" + port + "/";
			using HttpListener server = new HttpListener();
			server.Prefixes.Add(prefix);
			server.Start();
			List<string> users = new List<string>();
			Thread serve = new Thread(() =>
			{
				try
				{
					while (server.IsListening)
					{
						HttpListenerContext ctx = server.GetContext();
						string auth = ctx.Request.Headers["Authorization"];
						string user = auth != null && auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))) : null;
						lock (users)
						{
							users.Add(user);
						}
						ctx.Response.KeepAlive = false;
						if (user == "user:secret")
						{
							ctx.Response.ContentType = "image/png";
							ctx.Response.OutputStream.Write(png, 0, png.Length);
						}
						else
						{
							ctx.Response.StatusCode = 401;
							ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"images\"");
						}
						ctx.Response.Close();
					}
				}
				catch (HttpListenerException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
			});
			serve.IsBackground = true;
			serve.Start();

			FODocument doc = new FODocument();
			doc.Settings.WebRequestTimeout = 20000;
			doc.setNetworkCredentials(prefix, "user", "secret", "");
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block><fo:external-graphic src=\"url(" + prefix + "pic.png)\"/></fo:block>"));
			server.Stop();
			lock (users)
			{
				Assert.Contains("user:secret", users);
			}
			Assert.Matches(@"/Subtype\s*/Image", pdf.raw);
		}

		[Fact]
		public void ForcedPdfVersionIsWrittenInTheHeader()
		{
			FODocument doc = new FODocument();
			doc.ForcePDFVersion("1.3");
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block>old</fo:block>"));
			Assert.StartsWith("%PDF-1.3", pdf.raw);
		}

		[Fact]
		public void SettingsAreUsedByTheRun()
		{
			string threePages = Pdf.document("<fo:block>a</fo:block><fo:block break-before=\"page\">b</fo:block><fo:block break-before=\"page\">c</fo:block>");
			FODocument doc = new FODocument();
			doc.Settings.MaxPages = 2;
			Assert.Equal(2, Pdf.fromFO(doc, threePages).pageCount());
		}

		[Fact]
		public void LayoutFailureIsReported()
		{
			string tooTall = Pdf.document("<fo:block line-height=\"400mm\">taller than the page</fo:block>");
			FODocument doc = new FODocument();
			doc.Settings.StopWhenLayoutFails = true;
			Pdf.fromFO(doc, tooTall);
			Assert.True(doc.getLayoutFailed());
		}
		/// <summary>keeps the records the library logs on the calling thread</summary>
		internal class LogCapture : Handler
		{
			static readonly LogCapture instance = new LogCapture();
			[ThreadStatic]
			static List<LogRecord> records;

			static LogCapture()
			{
				Logger.getLogger().addHandler(instance);
			}

			public static List<LogRecord> start()
			{
				records = new List<LogRecord>();
				GC.KeepAlive(instance);
				return records;
			}

			public override void publish(LogRecord lr)
			{
				records?.Add(lr);
			}

			public override void close()
			{
			}
		}

		static bool logged(List<LogRecord> log, Level level, string text)
		{
			return log.Exists(r => r.getLevel() == level && r.getMessage() != null && r.getMessage().Contains(text));
		}

		[Fact]
		public void NamedImageWithoutKeyOrDataIsLogged()
		{
			List<LogRecord> log = LogCapture.start();
			byte[] png = File.ReadAllBytes(Path.Combine(DATA, "red.png"));
			FODocument doc = new FODocument();
			Predicate<LogRecord> refused = r => r.getLevel() == Level.SEVERE && r.getMessage() == "cannot call addNamedImage with null key or stream";
			doc.addNamedImage(null, png);
			int count = log.FindAll(refused).Count;
			Assert.True(count > 0);
			doc.addNamedImage("nodata", (byte[])null);
			Assert.True(log.FindAll(refused).Count > count);
			count = log.FindAll(refused).Count;
			doc.addNamedImage("nodata", (Stream)null);
			Assert.True(log.FindAll(refused).Count > count);
		}

		[Fact]
		public void ImageKeyNeverAddedLeavesTheImageOut()
		{
			FODocument doc = new FODocument();
			doc.addNamedImage("known", File.ReadAllBytes(Path.Combine(DATA, "red.png")));
			Pdf pdf = Pdf.fromFO(doc, Pdf.document("<fo:block>before<fo:external-graphic src=\"url(data:application/ibex-image,unknown)\"/>after</fo:block>"));
			Assert.Equal(1, pdf.pageCount());
			Assert.Contains("beforeafter", pdf.text());
			Assert.DoesNotMatch(@"/Subtype\s*/Image", pdf.raw);
		}

		[Fact]
		public void StreamThatIsNotXmlIsLoggedAndThrown()
		{
			List<LogRecord> log = LogCapture.start();
			Assert.Throws<XmlException>(() => new FODocument().generate(utf8("this is not XML"), new MemoryStream(), false));
			Assert.True(logged(log, Level.SEVERE, "XML Exception Data at the root level is invalid"));
		}

		[Fact]
		public void UnknownPdfVersionIsLoggedAndIgnored()
		{
			List<LogRecord> log = LogCapture.start();
			FODocument doc = new FODocument();
			doc.ForcePDFVersion("2.0");
			Assert.True(logged(log, Level.SEVERE, "cannot set PDF version to 2.0"));
			Assert.StartsWith("%PDF-1.4", Pdf.fromFO(doc, Pdf.document("<fo:block>x</fo:block>")).raw);
		}
	}
}
