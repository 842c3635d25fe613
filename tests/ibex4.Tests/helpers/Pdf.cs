using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using ibex4;

namespace ibex4.Tests.helpers
{
	/// <summary>
	/// Formats FO through FODocument and reads the PDF that comes out: its objects, its inflated
	/// content streams and the text shown in them.
	/// </summary>
	public class Pdf
	{
		public readonly byte[] bytes;
		public readonly string raw;

		public Pdf(byte[] data)
		{
			bytes = data;
			raw = Encoding.Latin1.GetString(data);
		}

		/// <summary>formats the FO text with a new FODocument</summary>
		public static Pdf fromFO(string fo)
		{
			return fromFO(new FODocument(), fo);
		}

		public static Pdf fromFO(FODocument doc, string fo)
		{
			using MemoryStream input = new MemoryStream(Encoding.UTF8.GetBytes(fo));
			using MemoryStream output = new MemoryStream();
			doc.generate(input, output, false);
			return new Pdf(output.ToArray());
		}

		/// <summary>a simple A4 document whose flow holds the given FO</summary>
		public static string document(string flow, string masterAttributes = "margin=\"20mm\"", string regions = "<fo:region-body/>")
		{
			return "<?xml version=\"1.0\"?><fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"><fo:layout-master-set>"
				+ "<fo:simple-page-master master-name=\"p\" page-width=\"210mm\" page-height=\"297mm\" " + masterAttributes + ">" + regions
				+ "</fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference=\"p\"><fo:flow flow-name=\"xsl-region-body\">"
				+ flow + "</fo:flow></fo:page-sequence></fo:root>";
		}

		public int pageCount()
		{
			return Regex.Matches(raw, @"/Type\s*/Page\b(?!s)").Count;
		}

		/// <summary>every stream of the file, inflated where it is compressed</summary>
		public List<string> streams()
		{
			List<string> result = new List<string>();
			foreach (Match m in Regex.Matches(raw, @"<<((?:(?!>>\s*stream).)*?)>>\s*stream\r?\n", RegexOptions.Singleline))
			{
				int start = m.Index + m.Length;
				int end = raw.IndexOf("endstream", start);
				if (end < 0)
				{
					continue;
				}
				byte[] data = new byte[end - start];
				System.Array.Copy(bytes, start, data, 0, data.Length);
				if (m.Groups[1].Value.Contains("/FlateDecode"))
				{
					try
					{
						using ZLibStream z = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress);
						using MemoryStream o = new MemoryStream();
						z.CopyTo(o);
						data = o.ToArray();
					}
					catch (InvalidDataException)
					{
						continue;
					}
				}
				result.Add(Encoding.Latin1.GetString(data));
			}
			return result;
		}

		/// <summary>the content streams of the pages, one string a page, in page order</summary>
		public List<string> pageContents()
		{
			List<string> result = new List<string>();
			foreach (string s in streams())
			{
				if (s.Contains("BT") && (s.Contains("Tj") || s.Contains("TJ")) || s.Contains(" re ") || s.Contains(" Do"))
				{
					result.Add(s);
				}
			}
			return result;
		}

		/// <summary>the text shown by the string operands of Tj and TJ, words separated by a space where TJ moves by a space</summary>
		public static string textOf(string content)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Match m in Regex.Matches(content, @"\((?:\\.|[^\\)])*\)|-?\d{3,}(?:\.\d+)?(?=\s*[(<])|\]\s*TJ|Tj"))
			{
				string t = m.Value;
				if (t[0] == '(')
				{
					sb.Append(Regex.Unescape(t.Substring(1, t.Length - 2).Replace("\\(", "(").Replace("\\)", ")")));
				}
				else if (t[0] == '-')
				{
					sb.Append(' ');
				}
				else
				{
					sb.Append(' ');
				}
			}
			return Regex.Replace(sb.ToString(), @"\s+", " ").Trim();
		}

		/// <summary>
		/// the text shown by the hex string operands of TJ (fonts with two-byte codes, such as embedded
		/// TrueType fonts), each code read back through the ToUnicode maps of the file, in the order written
		/// </summary>
		public string unicodeText(string content)
		{
			Dictionary<int, string> map = new Dictionary<int, string>();
			foreach (Match block in Regex.Matches(raw + string.Join("\n", streams()), @"beginbfchar(.*?)endbfchar", RegexOptions.Singleline))
			{
				foreach (Match m in Regex.Matches(block.Groups[1].Value, @"<([0-9A-Fa-f]+)>\s*<([0-9A-Fa-f]+)>"))
				{
					map[System.Convert.ToInt32(m.Groups[1].Value, 16)] = char.ConvertFromUtf32(System.Convert.ToInt32(m.Groups[2].Value, 16));
				}
			}
			StringBuilder sb = new StringBuilder();
			foreach (Match m in Regex.Matches(content, @"<([0-9A-Fa-f]+)>|-?\d{3,}(?:\.\d+)?(?=\s*<)"))
			{
				if (!m.Groups[1].Success)
				{
					sb.Append(' ');
					continue;
				}
				string hex = m.Groups[1].Value;
				for (int i = 0; i + 4 <= hex.Length; i += 4)
				{
					map.TryGetValue(System.Convert.ToInt32(hex.Substring(i, 4), 16), out string u);
					sb.Append(u ?? "?");
				}
			}
			return sb.ToString();
		}

		/// <summary>the text of all pages</summary>
		public string text()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string s in pageContents())
			{
				sb.Append(textOf(s)).Append(' ');
			}
			return sb.ToString().Trim();
		}
	}
}
