using System.IO;
using System.Text;

namespace ibex4.intermediateformat{
	/// <summary>
	/// used by the iterator to write headers and resume headers
	/// </summary>
	internal class ExBinaryWriter : BinaryWriter {

		/// <summary>
		/// Strings written here are UTF-8 and length-prefixed, which is what
		/// IntermediateFormatReader.readString expects.
		/// </summary>
		public ExBinaryWriter(Stream stream) : base(stream, new UTF8Encoding()) {}
		
		/// <summary>
		/// Public wrapper so callers outside the subclass can write the compact length form, for
		/// example 300 becomes bytes 0xAC 0x02.
		/// </summary>
		public void xWrite7BitEncodedInt(int value){
			Write7BitEncodedInt(value);
		}
		
		/// <summary>
		/// the current byte position, the base method 'Seek'
		/// is misleading, will not seek, just report the current position
		/// </summary>
		public long getCurrentPosition(){
			return base.Seek(0, SeekOrigin.Current);
		}
	}
}
