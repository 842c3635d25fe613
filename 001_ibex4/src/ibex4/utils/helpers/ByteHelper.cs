/*
 * Static helpers that turn strings and numbers into bytes and write them to streams. Text goes out
 * as ASCII unless a UTF-8 or big-endian Unicode method is used. Numbers are formatted with one
 * shared NumberFormatInfo whose separators are fixed to "." and ",", so the output does not depend
 * on the machine's culture.
 */
using System;
using System.Text;
using System.Globalization;
using System.IO;
using exceptions=ibex4.exceptions;
using Logger = ibex4.logging.Logger;

namespace ibex4.utils.helpers
{
	class ByteHelper
	{
		private const String GODZONE = "en-NZ";
		public static readonly NumberFormatInfo NZFormat;

		/// <summary>
		/// A failure here is logged and rethrown wrapped. From a static constructor this surfaces
		/// as TypeInitializationException, and the class cannot be used afterwards.
		/// </summary>
		static ByteHelper()
		{
			try
			{
				CultureInfo ci = CultureInfo.CreateSpecificCulture(GODZONE);
				NZFormat = ci.NumberFormat;
				// The culture from CreateSpecificCulture is writable, so these separators can be
				// set.
				NZFormat.NumberDecimalSeparator = ".";
				NZFormat.NumberGroupSeparator = ",";
				NZFormat.PercentDecimalSeparator = ".";
			}
			catch (Exception e)
			{
				Logger.getLogger().severe("CultureInfo.CreateSpecificCulture failed");
				throw new exceptions.IbexException(e);
			}
		}
		private ByteHelper()
		{
		}
		public static byte[] getBytes(String s)
		{
			// ASCII encoding writes one byte per character and replaces characters above 127 with
			// '?'.
			return Encoding.ASCII.GetBytes(s);
		}

		public static byte[] getBytesUTF8(String s)
		{
			return Encoding.UTF8.GetBytes(s);
		}
		public static byte[] getBytesBigEndianUnicode(String s)
		{
			return Encoding.BigEndianUnicode.GetBytes(s);
		}
		public static byte[] getBytes(StringBuilder s)
		{
			return Encoding.ASCII.GetBytes(s.ToString());
		}

		public static String getString(byte[] bytes)
		{
			if ( bytes == null)
			{
				// Null input gives null. Bytes above 127 decode to '?'.
				return null;
			}
			char []chars = Encoding.ASCII.GetChars(bytes);
			String s = new String(chars);
			return s;
		}

		public static int write(Stream os, StringBuilder s)
		{
			return write(os, s.ToString());
		}
		public static void writeUTF8(Stream os, StringBuilder s)
		{
			writeUTF8(os, s.ToString());
		}

		public static int write(Stream os, float i)
		{
			// Values within 0.00001 of zero are written as 0 rather than in exponent form.
			if (Math.Abs(i) < 0.00001f)
			{
				i = 0;
			}
			String str = Convert.ToString(i, NZFormat);
			// Exponent output is rewritten through decimal, so 1E+10 becomes 10000000000 and
			// 1.5E-05 becomes 0.000015. A float beyond decimal's range would throw
			// OverflowException here.
			if (str.IndexOf('E') >= 0 || str.IndexOf('e') >= 0)
			{
				str = ((decimal)i).ToString(NZFormat);
			}
			return write(os, str);
		}

		public static int write(Stream os, String s)
		{
			// The return value is the byte count, which for ASCII equals the string's length.
			byte[] ba = getBytes(s);
			os.Write(ba, 0, ba.Length);
			return ba.Length;
		}
		public static int write(Stream os, byte[] ba)
		{
			// A null array or a null stream writes nothing and returns 0.
			if (ba == null || os == null)
			{
				return 0;
			}
			os.Write(ba, 0, ba.Length);
			return ba.Length;
		}
		public static void writeUTF8(Stream os, String s)
		{
			byte[] ba = getBytesUTF8(s);
			os.Write(ba, 0, ba.Length);
		}

		public static int write(Stream os, int i)
		{
			// Integers are formatted with the shared format, so the output is the same on every
			// machine.
			String str = Convert.ToString(i, NZFormat);
			return write(os, str);
		}
		public static int write(Stream os, long i)
		{
			String str = Convert.ToString(i, NZFormat);
			return write(os, str);
		}
	}
}
