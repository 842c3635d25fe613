using System;
using System.IO;
using System.Text;
using ibex4.exceptions;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>
	/// The bytes of a font file held in memory, with a current offset. Reads the big-endian
	/// values of TrueType/OpenType files (and the little-endian ones of Windows PFM files),
	/// and writes big-endian values when a subset font is built.
	/// </summary>
	internal class LowLevelFile
	{
		protected byte[] _data;
		protected int m_offset;

		/// <summary>
		/// Loads the whole file. A name that is not a file on disk is asked of the
		/// document's font callback, which knows fonts by identifier.
		/// </summary>
		public void loadData(RenderingContext rc, string fileName)
		{
			if (File.Exists(fileName))
			{
				_data = File.ReadAllBytes(fileName);
			}
			else
			{
				IFontCallback callback = (rc == null) ? null : rc.getFontCallback();
				if (callback == null)
				{
					throw new IbexException("font file not found: " + fileName);
				}
				_data = callback.getFont(fileName);
				if (_data == null)
				{
					throw new IbexException("font callback returned no data for " + fileName);
				}
			}
			m_offset = 0;
		}

		public void loadData(RenderingContext rc, byte[] data)
		{
			_data = data;
			m_offset = 0;
		}

		public byte[] getData()
		{
			return _data;
		}

		public int getOffset()
		{
			return m_offset;
		}

		public void setOffset(int offset)
		{
			m_offset = offset;
		}

		// ---------------- big-endian reading (TrueType / OpenType)

		public byte readByte()
		{
			return _data[m_offset++];
		}

		public int readUnsignedByte()
		{
			return _data[m_offset++];
		}

		public short readShort()
		{
			short n = readShort(m_offset);
			m_offset += 2;
			return n;
		}

		/** reads a signed 16 bit value at the given position, leaving the offset where it is */
		public short readShort(int pos)
		{
			return (short)((_data[pos] << 8) | _data[pos + 1]);
		}

		public int readUnsignedShort()
		{
			int n = readUnsignedShort(m_offset);
			m_offset += 2;
			return n;
		}

		/** reads an unsigned 16 bit value at the given position, leaving the offset where it is */
		public int readUnsignedShort(int pos)
		{
			return (_data[pos] << 8) | _data[pos + 1];
		}

		public int readUnsignedFWord()
		{
			return readUnsignedShort();
		}

		/** Offset16: an offset from the start of the table that holds it */
		public int readOffset()
		{
			return readUnsignedShort();
		}

		public long readUnsignedLong()
		{
			long n = ((long)_data[m_offset] << 24) | ((long)_data[m_offset + 1] << 16) | ((long)_data[m_offset + 2] << 8) | _data[m_offset + 3];
			m_offset += 4;
			return n;
		}

		/** a signed 32 bit value */
		public long readLong()
		{
			return (int)readUnsignedLong();
		}

		/** a signed 16.16 fixed point number */
		public double readFixed1616()
		{
			return readLong() / 65536.0;
		}

		public string read4ByteAnsiString()
		{
			return readString(4);
		}

		/** reads a string of single byte characters */
		public string readString(int length)
		{
			string s = Encoding.Latin1.GetString(_data, m_offset, length);
			m_offset += length;
			return s;
		}

		/** reads a string of UTF-16 big-endian characters, length in bytes */
		public string readUnicodeString(int length)
		{
			string s = Encoding.BigEndianUnicode.GetString(_data, m_offset, length);
			m_offset += length;
			return s;
		}

		// ---------------- little-endian reading (Windows PFM files)

		public int readType1WORD()
		{
			int n = _data[m_offset] | (_data[m_offset + 1] << 8);
			m_offset += 2;
			return n;
		}

		public short readType1SHORT()
		{
			return (short)readType1WORD();
		}

		public int readType1DWORD()
		{
			int n = _data[m_offset] | (_data[m_offset + 1] << 8) | (_data[m_offset + 2] << 16) | (_data[m_offset + 3] << 24);
			m_offset += 4;
			return n;
		}

		public string readZeroTerminatedString()
		{
			int start = m_offset;
			while (m_offset < _data.Length && _data[m_offset] != 0)
			{
				m_offset++;
			}
			string s = Encoding.Latin1.GetString(_data, start, m_offset - start);
			if (m_offset < _data.Length)
			{
				m_offset++; // the terminating zero
			}
			return s;
		}

		// ---------------- big-endian writing (subset fonts)

		public void putByte(int pos, byte b)
		{
			_data[pos] = b;
		}

		public void putUShort(int value)
		{
			putUShort(m_offset, value);
			m_offset += 2;
		}

		/** writes a 16 bit value at the given position, leaving the offset where it is */
		public void putUShort(int pos, int value)
		{
			_data[pos] = (byte)(value >> 8);
			_data[pos + 1] = (byte)value;
		}

		public void putULong(long value)
		{
			putULong(m_offset, (int)value);
			m_offset += 4;
		}

		/** writes a 32 bit value at the given position, leaving the offset where it is */
		public void putULong(int pos, int value)
		{
			_data[pos] = (byte)(value >> 24);
			_data[pos + 1] = (byte)(value >> 16);
			_data[pos + 2] = (byte)(value >> 8);
			_data[pos + 3] = (byte)value;
		}

		/** writes the characters as single bytes (a table tag) */
		public void putString(string s)
		{
			for (int i = 0; i < s.Length; i++)
			{
				_data[m_offset++] = (byte)s[i];
			}
		}

		/** writes the sfnt version of a TrueType outline font, 1.0 */
		public void writeSignature()
		{
			putULong(0x00010000L);
		}

		/** writes zero bytes up to the next multiple of four */
		public void pad4()
		{
			while ((m_offset % 4) != 0)
			{
				_data[m_offset++] = 0;
			}
		}
	}
}
