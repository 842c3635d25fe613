/*
 * Tests core library pieces with xUnit: an RC4 cipher against fixed vectors, licence validation on
 * a missing and a bad key file, URL resolution across two base directories, and a file logger's
 * level filter. The licence and resolver tests make directories under the temp path, named with a
 * fresh GUID, and delete them in finally blocks. The licence test also sets the global licence
 * location back to null before it checks that the version reports evaluation.
 */
using System;
using System.IO;
using System.Text;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.licensing;
using ibex4.logging;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.versioning;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>collections, the licence check, RC4, temporary files, URL resolving and logging</summary>
	public class CoreTests
	{
		[Fact]
		public void Rc4MatchesThePublishedTestVectors()
		{
			Assert.Equal("BBF316E8D940AF0AD3", rc4("Key", "Plaintext"));
			Assert.Equal("1021BF0420", rc4("Wiki", "pedia"));
			Assert.Equal("459448701A190F4FA514250A38D4", rc4("Secret", "Attack at dawn"));
		}

		/// <summary>
		/// Returns the ciphertext as upper-case hex. One RC4 state is keyed, and the text is
		/// encrypted in two calls on that same state, so the vectors match only if the state
		/// carries the key stream position from the first call into the second. The text needs at
		/// least two bytes: a shorter one would make the rest array's length negative.
		/// </summary>
		private static string rc4(string key, string text)
		{
			RC4 rc4 = new RC4();
			RC4.rc4_key state = new RC4.rc4_key();
			byte[] k = Encoding.ASCII.GetBytes(key);
			rc4.prepare_key(k, k.Length, state);
			byte[] data = Encoding.ASCII.GetBytes(text);
			// in two pieces: the key stream goes on where the first call left it
			byte[] first = new byte[2];
			Array.Copy(data, first, 2);
			rc4.encrypt(first, first.Length, state);
			byte[] rest = new byte[data.Length - 2];
			Array.Copy(data, 2, rest, 0, rest.Length);
			rc4.encrypt(rest, rest.Length, state);
			return Convert.ToHexString(first) + Convert.ToHexString(rest);
		}

		[Fact]
		public void LicenceRefusesAMissingFileAndAWrongKey()
		{
			string dir = Path.Combine(Path.GetTempPath(), "ibex-licence-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			try
			{
				Generator.setLicenseFileLocation(Path.Combine(dir, "missing.lic"));
				IbexException missing = Assert.ThrowsAny<IbexException>(() => new InternalGenerator().validate());
				Assert.Contains("not found", missing.Message);

				string wrong = Path.Combine(dir, "xmlpdf.lic");
				// The content here is not a valid licence, so validate must reject it, and the
				// runtime must stay unlicensed.
				File.WriteAllText(wrong, "\n  0123456789abcdef0123456789abcdefAAAAAAAAAAAAAAAAAAAAAA==\n");
				Generator.setLicenseFileLocation(wrong);
				IbexException invalid = Assert.ThrowsAny<IbexException>(() => new InternalGenerator().validate());
				Assert.Contains("invalid", invalid.Message);
				Assert.False(OldGenerator.getRuntimeLicensed());
			}
			finally
			{
				// The global location is reset inside finally so that later code never points at
				// the temporary file, which is deleted on the next line. The evaluation checks
				// below run only after this reset.
				Generator.setLicenseFileLocation(null);
				Directory.Delete(dir, true);
			}

			Assert.True(XVersion.GetEvaluation());
			Assert.EndsWith("/Evaluation", XVersion.getInfoVersion());
		}

		[Fact]
		public void UrlResolverResolvesARelativeUriAgainstTheBaseWhereTheFileIs()
		{
			string root = Path.Combine(Path.GetTempPath(), "ibex-resolve-" + Guid.NewGuid().ToString("N"));
			string xsl = Path.Combine(root, "xsl");
			string xml = Path.Combine(root, "xml");
			Directory.CreateDirectory(xsl);
			Directory.CreateDirectory(xml);
			try
			{
				File.WriteAllText(Path.Combine(xml, "inc.xsl"), "<x/>");
				ExtendedList<object> xmlBases = new ExtendedList<object>();
				xmlBases.push_back(xml);
				// The xml directory is the extra base and the xsl directory is the resolver's own.
				// At first, inc.xsl exists only under xml, so it resolves there.
				CustomUrlResolver r = new CustomUrlResolver(xmlBases, xsl);
				Assert.Equal(Path.Combine(xml, "inc.xsl"), r.ResolveUri(null, "inc.xsl").LocalPath);
				// a file that exists nowhere resolves against the first base, the stylesheet's
				Assert.Equal(Path.Combine(xsl, "sub", "none.xsl"), r.ResolveUri(null, "sub/none.xsl").LocalPath);
				// the parser's own base comes first when the file is there
				File.WriteAllText(Path.Combine(xsl, "inc.xsl"), "<y/>");
				// This must run after inc.xsl is written under xsl: the same name that resolved to
				// xml above now resolves to xsl.
				Assert.Equal(Path.Combine(xsl, "inc.xsl"), r.ResolveUri(new Uri(Path.Combine(xsl, "main.xsl")), "inc.xsl").LocalPath);
			}
			finally
			{
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void FileHandlerReceivesRecordsAtOrAboveTheLoggerLevel()
		{
			string path = Path.Combine(Path.GetTempPath(), "ibex-log-" + Guid.NewGuid().ToString("N") + ".txt");
			try
			{
				Logger logger = new Logger("rules-test");
				logger.clearHandlers();
				// At WARNING, the info call is dropped, so the file should hold two lines. The
				// severe line ends with its exception's message after a colon.
				logger.setLevel(Level.WARNING);
				logger.addHandler(new FileHandler(path));
				logger.info("below the level");
				logger.warning("at the level");
				logger.severe("above the level", new InvalidOperationException("cause"));
				logger.Dispose();
				string[] lines = File.ReadAllLines(path);
				Assert.Equal(2, lines.Length);
				Assert.EndsWith("WARNING: at the level", lines[0]);
				Assert.EndsWith("SEVERE: above the level: cause", lines[1]);
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
