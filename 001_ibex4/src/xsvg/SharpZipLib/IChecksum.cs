/*
 * A running checksum that can be reset and is updated from a single byte value, a whole buffer or
 * a buffer slice, then read as a 64-bit Value.
 */
using System;

namespace xsvg.SharpZipLib
{
	internal interface IChecksum
	{
		Int64 Value { get; }
		void Reset();
		void Update(Int32 bval);
		void Update(byte[] buffer);
		void Update(byte[] buf, Int32 off, Int32 len);
	}
}
