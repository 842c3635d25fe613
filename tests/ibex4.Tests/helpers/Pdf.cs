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
			// Latin1 maps each byte to one char, so an index into raw is also an offset into
			// bytes; streams and rawStream rely on this.
			raw = Encoding.Latin1.GetString(data);
		}

		/// <summary>formats the FO text with a new FODocument</summary>
		public static Pdf fromFO(string fo)
		{
			return fromFO(new FODocument(), fo);
		}

		public static Pdf fromFO(FODocument doc, string fo)
		{
			using (MemoryStream input = new MemoryStream(Encoding.UTF8.GetBytes(fo)))
			using (MemoryStream output = new MemoryStream())
			{
				doc.generate(input, output, false);
				return new Pdf(output.ToArray());
			}
		}

		/// <summary>a simple A4 document whose flow holds the given FO</summary>
		public static string document(string flow, string masterAttributes = "margin=\"20mm\"", string regions = "<fo:region-body/>")
		{
			return "<?xml version=\"1.0\"?><fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\"><fo:layout-master-set>"
				+ "<fo:simple-page-master master-name=\"p\" page-width=\"210mm\" page-height=\"297mm\" " + masterAttributes + ">" + regions
				+ "</fo:simple-page-master></fo:layout-master-set><fo:page-sequence master-reference=\"p\"><fo:flow flow-name=\"xsl-region-body\">"
				+ flow + "</fo:flow></fo:page-sequence></fo:root>";
		}

		/// <summary>before + i + after for each i from first on, count times</summary>
		public static string numbered(string before, int first, int count, string after)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = first; i < first + count; i++)
			{
				sb.Append(before).Append(i).Append(after);
			}
			return sb.ToString();
		}

		public int pageCount()
		{
			// The word boundary keeps out /Pages and longer names such as /PageLabels.
			return Regex.Matches(raw, @"/Type\s*/Page\b(?!s)").Count;
		}

		/// <summary>every stream of the file, inflated where it is compressed</summary>
		public List<string> streams()
		{
			List<string> result = new List<string>();
			// The capture cannot run past a "stream" keyword, so it is this stream's own
			// dictionary. The line end after the keyword is not data.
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
						using (ZLibStream z = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress))
						using (MemoryStream o = new MemoryStream())
						{
							z.CopyTo(o);
							data = o.ToArray();
						}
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

		/// <summary>the dictionary of indirect object n: its text from "n 0 obj" up to its stream or "endobj"; null where there is none</summary>
		public string obj(int number)
		{
			// The pattern is anchored at the line start so that 12 does not find "112 0 obj".
			Match m = Regex.Match(raw, @"(?m)^" + number + @" 0 obj\b");
			if (!m.Success)
			{
				return null;
			}
			int end = raw.IndexOf("endobj", m.Index);
			int s = raw.IndexOf("stream", m.Index);
			// A stream object's dictionary ends where its stream starts.
			if (s >= 0 && s < end)
			{
				end = s;
			}
			return raw.Substring(m.Index, end - m.Index);
		}

		/// <summary>the number n of the reference "n 0 R" that follows the key (e.g. "/Outlines") in the text; 0 where there is none</summary>
		public static int reference(string dictionary, string key)
		{
			Match m = Regex.Match(dictionary != null ? dictionary : "", Regex.Escape(key) + @"\s+(\d+) 0 R");
			return m.Success ? int.Parse(m.Groups[1].Value) : 0;
		}

		/// <summary>the bytes of the stream of indirect object n, as they are in the file (not inflated)</summary>
		public byte[] rawStream(int number)
		{
			Match m = Regex.Match(raw, @"(?m)^" + number + @" 0 obj\b.*?stream\r?\n", RegexOptions.Singleline);
			int end = raw.IndexOf("endobj", m.Index);
			if (!m.Success || m.Index + m.Length > end)
			{
				return null;
			}
			int stop = raw.LastIndexOf("endstream", end);
			// The line end before endstream is not part of the data.
			while (stop > m.Index + m.Length && (raw[stop - 1] == '\n' || raw[stop - 1] == '\r'))
			{
				stop--;
			}
			byte[] data = new byte[stop - (m.Index + m.Length)];
			System.Array.Copy(bytes, m.Index + m.Length, data, 0, data.Length);
			return data;
		}

		/// <summary>the stream of indirect object n, inflated where it is compressed</summary>
		public string stream(int number)
		{
			byte[] data = rawStream(number);
			if (data != null && obj(number).Contains("/FlateDecode"))
			{
				data = inflate(data);
			}
			return data == null ? null : Encoding.Latin1.GetString(data);
		}

		public static byte[] inflate(byte[] data)
		{
			using (ZLibStream z = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress))
			using (MemoryStream o = new MemoryStream())
			{
				z.CopyTo(o);
				return o.ToArray();
			}
		}

		/// <summary>the object numbers of the pages in page order, walking the page tree from the catalog</summary>
		public List<int> pageObjects()
		{
			List<int> result = new List<int>();
			Match root = Regex.Match(raw, @"/Root\s+(\d+) 0 R");
			addPages(reference(obj(int.Parse(root.Groups[1].Value)), "/Pages"), result);
			return result;
		}

		private void addPages(int node, List<int> result)
		{
			string d = obj(node);
			// Any node that is not a /Pages node is taken as a page.
			if (!Regex.IsMatch(d, @"/Type\s*/Pages\b"))
			{
				result.Add(node);
				return;
			}
			Match kids = Regex.Match(d, @"/Kids\s*\[([^\]]*)\]");
			foreach (Match k in Regex.Matches(kids.Groups[1].Value, @"(\d+) 0 R"))
			{
				addPages(int.Parse(k.Groups[1].Value), result);
			}
		}

		/// <summary>the content streams of the pages, one string a page, in page order</summary>
		public List<string> pageContents()
		{
			List<string> result = new List<string>();
			foreach (string s in streams())
			{
				// && binds tighter than ||, so a stream counts if it has text with a show
				// operator, any rectangle or any XObject draw. Streams are taken in file order,
				// and a page with none of these is not in the list.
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
			// The pattern matches a literal string, a kerning number of three or more digits
			// before the next string (taken as a word gap), or the end of a show operator.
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
			// Only bfchar entries are read, from raw and inflated streams alike. With several
			// fonts, a later mapping of the same code wins.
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
				// Codes are two bytes, four hex digits each. A shorter tail is ignored, and an
				// unmapped code is written as "?".
				for (int i = 0; i + 4 <= hex.Length; i += 4)
				{
					string u;
					sb.Append(map.TryGetValue(System.Convert.ToInt32(hex.Substring(i, 4), 16), out u) ? u : "?");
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
