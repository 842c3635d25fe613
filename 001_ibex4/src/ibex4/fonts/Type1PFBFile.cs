using System;
using System.IO;
using ibex4.exceptions;
using ibex4.renderer;

namespace ibex4.fonts
{
	/// <summary>
	/// A Type 1 font program in PFB form: segments, each a 0x80 marker, a type (1 ASCII, 2 binary,
	/// 3 end of file) and a little-endian length. The font data embedded in the PDF is the
	/// segments joined; Length1, Length2 and Length3 are the lengths of the clear-text part, the
	/// encrypted part and the trailing zeros and cleartomark.
	/// </summary>
	internal class Type1PFBFile : LowLevelFile
	{
		private const int SEGMENT_MARKER = 0x80;
		private const int SEGMENT_ASCII = 1;
		private const int SEGMENT_BINARY = 2;
		private const int SEGMENT_EOF = 3;

		private byte[] _fontData;
		private int _length1;
		private int _length2;
		private int _length3;

		public Type1PFBFile load(RenderingContext rc, string file_name)
		{
			loadData(rc, file_name);
			return this;
		}

		public void parse()
		{
			MemoryStream font = new MemoryStream();
			int[] lengths = new int[3];
			int part = 0;
			int lastType = 0;
			m_offset = 0;
			while (m_offset < _data.Length)
			{
				if (readUnsignedByte() != SEGMENT_MARKER)
				{
					throw new IbexException("PFB segment marker expected at offset " + (m_offset - 1));
				}
				int type = readUnsignedByte();
				if (type == SEGMENT_EOF)
				{
					break;
				}
				if (type != SEGMENT_ASCII && type != SEGMENT_BINARY)
				{
					throw new IbexException("unknown PFB segment type " + type);
				}
				int length = readType1DWORD();
				if (length < 0 || m_offset + length > _data.Length)
				{
					throw new IbexException("PFB segment runs past the end of the file");
				}
				// consecutive segments of one type belong to the same part
				if (lastType != 0 && type != lastType && part < 2)
				{
					part++;
				}
				lastType = type;
				lengths[part] += length;
				font.Write(_data, m_offset, length);
				m_offset += length;
			}
			_fontData = font.ToArray();
			_length1 = lengths[0];
			_length2 = lengths[1];
			_length3 = lengths[2];
		}

		public byte[] getFontData()
		{
			return _fontData;
		}

		public int getLength1()
		{
			return _length1;
		}

		public int getLength2()
		{
			return _length2;
		}

		public int getLength3()
		{
			return _length3;
		}
	}
}
