/*
 * Reads and writes a byte array through one shared cursor, _offset. Multi-byte values are
 * big-endian. Sequential reads and writes advance the cursor. The overloads that take a position
 * save and restore it, so they do not disturb sequential work.
 */
using ibex4.exceptions;
namespace ibex4.io
{
	/// <summary>
	/// common functionality for reading/writine binary files.
	/// </summary>
	abstract class BinaryFile 
	{
        private string _fileName;

        public string getFileName()
        {
            return _fileName;
        }
		protected byte[] _data;

		/// <summary>
		/// Public, so callers can move the cursor directly without the range check in setOffset.
		/// </summary>
		public int _offset = 0;

		public BinaryFile()
		{
		}

        public BinaryFile(byte[] stream, string fileName)
		{
            _fileName = fileName;
            if (stream != null)
            {
                _data = stream;
            }
        }

		public uint readUnsignedLong32()
		{
            // The bytes are copied in reverse order before BitConverter reads them. On a
            // little-endian host this gives a big-endian read: bytes 00 00 01 02 yield 258. No
            // bounds check is made beyond the array's own.
            byte[] bytes = { _data[_offset + 3], _data[_offset + 2], _data[_offset + 1], _data[_offset] };
            uint result = System.BitConverter.ToUInt32(bytes, 0);
            _offset += 4;
            return result;
        }

        public int readSignedLong32()
        {
            byte[] bytes = { _data[_offset + 3], _data[_offset + 2], _data[_offset + 1], _data[_offset] };
            int result = System.BitConverter.ToInt32(bytes, 0);
            _offset += 4;
            return result;
        }

        public void setFileName(string s)
		{
			_fileName = s;
		}

		public byte readUnsignedByte()
		{
			return _data[_offset++];
		}

		public byte readByte()
		{
			return _data[_offset++];
		}

        public ushort readUnsignedShort16()
		{
            byte[] bytes = { _data[_offset + 1], _data[_offset] };
            ushort result = System.BitConverter.ToUInt16(bytes, 0);
            _offset += 2;
            return result;
        }

        /// <summary>
        /// Reads at pos and leaves _offset unchanged.
        /// </summary>
        public ushort readUnsignedShort16(int pos)
        {
            byte[] bytes = { _data[pos + 1], _data[pos] };
            ushort result = System.BitConverter.ToUInt16(bytes, 0);
            return result;
        }

        public short readSignedShort16()
		{
            byte[] bytes = { _data[_offset + 1], _data[_offset] };
            short result = System.BitConverter.ToInt16(bytes, 0);
            _offset += 2;
            return result;
        }

		public byte[] getData() 
		{
			return _data;
		}

		public byte[] readBytes( int len ) 
		{
			byte[] x = new byte[len];
			System.Array.Copy( _data, _offset, x, 0, len );
			_offset += len;
			return x;
		}

		public int getCapacity()
		{
			if ( _data == null )
				return 0;
			return(_data.Length);
		}

		public void setOffset(int p) 
		{
			// p may equal _data.Length, which places the cursor just past the last byte.
			if ( p < 0 || p > _data.Length ) 
			{
				throw new ibex4.exceptions.IbexException("attempted to set _data position to invalid value");
			}
			_offset = p;
		}

		public int getOffset() 
		{
			return (_offset);
		}

		public void setCapacity( int n ) 
		{
            try
            {
                _data = new byte[n];
            }
            catch (System.OutOfMemoryException)
            {
                throw;
            }
		}

		public void putByte( byte b ) 
		{
			_data[_offset] = b;
			_offset++;
		}

		/// <summary>
		/// The cursor is saved, moved to pos for one byte, then restored.
		/// </summary>
		public void putByte( int pos, byte value ) 
		{
			int prevpos;
			prevpos = _offset;
			_offset = pos;
			putByte(value);
			_offset = prevpos;
		}

		/// <summary>
		/// The high byte is written first: 0x1234 becomes 0x12, 0x34. Only the low 16 bits of s are
		/// used.
		/// </summary>
		public void putUShort( int s ) 
		{
			byte b1 = (byte)((s >> 8) & 0xff);
			byte b2 = (byte)(s & 0xff);
			putByte(b1);
			putByte(b2);
		}

		public void putUShort( int pos, int s ) 
		{
			int prevpos;
			prevpos = _offset;
			_offset = pos;
			byte b1 = (byte)((s >> 8) & 0xff);
			byte b2 = (byte)(s & 0xff);
			putByte(b1);
			putByte(b2);
			_offset = prevpos;
		}

		public void putULong(int s) 
		{
			byte b1 = (byte)((s >> 24) & 0xff);
			byte b2 = (byte)((s >> 16) & 0xff);
			byte b3 = (byte)((s >>  8) & 0xff);
			byte b4 = (byte)((s >>  0) & 0xff);
			putByte(b1);
			putByte(b2);
			putByte(b3);
			putByte(b4);
		}
		
		public void putULong(int pos, int value) 
		{
			int prevpos;
			prevpos = _offset;
			_offset = pos;
			putULong(value);
			_offset = prevpos;
		}

		public void putString( string arg ) 
		{
			try 
			{
                // Writes one ASCII byte per character at the cursor, then advances the cursor by
                // the string length.
                System.Text.Encoding.ASCII.GetBytes(arg, 0, arg.Length, _data, _offset);
				_offset += arg.Length;
			}
			catch ( System.Exception ) 
			{
			}
		}

		public void putString( int pos, string arg ) 
		{
            int prevpos;
			prevpos = _offset;
			_offset = pos;
			putString(arg);
			_offset = prevpos;
		}

		public void pad4() 
		{
			// Example: at offset 5, m is (4 - 1) % 4 = 3, so three zero bytes are written and the
			// cursor ends at 8. At offset 8, m is 0 and nothing is written.
			int m = (4 - _offset % 4) % 4;
			for ( int i = 0; i < m; i++ ) 
			{
				putByte((byte)0);
			}
		}
	}
}
