/*
 * finds each "<< ... >> stream" in the raw text of a Pdf and copies its data out of the byte
 * array, then inflates that data when the dictionary names FlateDecode. Match offsets in the text
 * are used as offsets into the bytes, so the text must have one character per byte.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using ibex4.Tests.helpers;

namespace ibex4.Tests.rules
{
	/// <summary>the streams of a PDF with their dictionaries, data inflated where FlateDecode</summary>
	internal static class PdfStreams
	{
		internal class Entry
		{
			public string dictionary;
			public byte[] data;
		}

		internal static List<Entry> all(Pdf pdf)
		{
			List<Entry> result = new List<Entry>();
			// the tempered token stops a match from starting at an earlier "<<" and running across
			// another dictionary's ">> stream"
			foreach (Match m in Regex.Matches(pdf.raw, @"<<((?:(?!>>\s*stream).)*?)>>\s*stream\r?\n", RegexOptions.Singleline))
			{
				int start = m.Index + m.Length;
				int end = pdf.raw.IndexOf("endstream", start);
				// the lookahead skips an indirect "/Length 12 0 R", whose 12 is an object number;
				// the fallback then counts every byte up to "endstream", end-of-line included
				Match len = Regex.Match(m.Groups[1].Value, @"/Length\s+(\d+)(?!\s+\d+\s+R)");
				int length = len.Success ? int.Parse(len.Groups[1].Value) : end - start;
				byte[] data = new byte[length];
				System.Array.Copy(pdf.bytes, start, data, 0, length);
				if (m.Groups[1].Value.Contains("/FlateDecode"))
				{
					using (ZLibStream z = new ZLibStream(new MemoryStream(data), CompressionMode.Decompress))
					using (MemoryStream o = new MemoryStream())
					{
						z.CopyTo(o);
						data = o.ToArray();
					}
				}
				result.Add(new Entry { dictionary = m.Groups[1].Value, data = data });
			}
			return result;
		}
	}
}
