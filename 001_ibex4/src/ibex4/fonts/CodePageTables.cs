using System.Collections.Generic;
using System.Text;

namespace ibex4.fonts
{
	/// <summary>
	/// Builds the tables of the single-byte Windows code pages from the code page encodings that
	/// .NET provides: for each Unicode code point the byte that encodes it.
	/// </summary>
	internal static class CodePageTables
	{
		private static readonly object _lock = new object();
		private static bool _registered = false;

		public static Encoding getEncoding(int code_page)
		{
			lock (_lock)
			{
				if (!_registered)
				{
					Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
					_registered = true;
				}
			}
			return Encoding.GetEncoding(code_page, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
		}

		/** @return the byte of the code page for each Unicode code point it encodes */
		public static Dictionary<int, int> unicodeToCode(int code_page)
		{
			Encoding encoding = getEncoding(code_page);
			Dictionary<int, int> result = new Dictionary<int, int>();
			byte[] one = new byte[1];
			for (int code = 0; code < 256; code++)
			{
				one[0] = (byte)code;
				string s;
				try
				{
					s = encoding.GetString(one);
				}
				catch (DecoderFallbackException)
				{
					// a byte the code page leaves undefined
					continue;
				}
				if (s.Length == 1 && !result.ContainsKey(s[0]))
				{
					result.Add(s[0], code);
				}
			}
			return result;
		}
	}
}
