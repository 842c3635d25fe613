using System;
using System.Text;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
	/// <summary>
	/// A PDF name object, written as /Value. The value is held without the leading
	/// solidus; characters that PDF does not allow literally in a name (delimiters,
	/// white space, '#' and bytes outside 33..126) are written as #xx escapes of
	/// their UTF-8 bytes. Two names with the same value are equal, so a name can be
	/// used as a dictionary key. A value given in its written form, with the
	/// leading solidus, is taken without it.
	/// </summary>
	internal class Name : Primitive
	{
		private readonly string _value;
		private byte[] _encoded;

		public Name(string value)
		{
			if (value == null)
			{
				value = string.Empty;
			}
			else if (value.Length > 0 && value[0] == '/')
			{
				value = value.Substring(1);
			}
			_value = value;
		}

		public string getValue()
		{
			return _value;
		}

		/// <summary>
		/// true for the bytes that must be written as #xx inside a name
		/// </summary>
		private static bool needsEscape(byte b)
		{
			if (b < 33 || b > 126)
			{
				return true;
			}
			switch ((char)b)
			{
				case '#':
				case '(':
				case ')':
				case '<':
				case '>':
				case '[':
				case ']':
				case '{':
				case '}':
				case '/':
				case '%':
					return true;
			}
			return false;
		}

		private byte[] getEncoded()
		{
			if (_encoded == null)
			{
				const string hex = "0123456789ABCDEF";
				byte[] raw = Encoding.UTF8.GetBytes(_value);
				StringBuilder sb = new StringBuilder(raw.Length + 1);
				sb.Append('/');
				foreach (byte b in raw)
				{
					if (needsEscape(b))
					{
						sb.Append('#').Append(hex[b >> 4]).Append(hex[b & 0x0F]);
					}
					else
					{
						sb.Append((char)b);
					}
				}
				_encoded = Encoding.ASCII.GetBytes(sb.ToString());
			}
			return _encoded;
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			rc.write(getEncoded());
		}

		public override bool Equals(object obj)
		{
			Name other = obj as Name;
			return other != null && string.Equals(_value, other._value, StringComparison.Ordinal);
		}

		public override int GetHashCode()
		{
			return _value.GetHashCode();
		}

		public override string ToString()
		{
			return "/" + _value;
		}
	}
}
