using System.IO;
using System.Text;

namespace ibex4.io {

	/// <summary>
	/// used by the iterator to read the headers and resume headers written
	/// by the ExBinaryWriter
	/// </summary>
	internal class IntermediateFormatReader {

		private Stream _impl;
		private BinaryReader _reader;

		/// <summary>
		/// open file
		/// </summary>
		public IntermediateFormatReader(string file_name){
			// Reading is buffered, and the file must already exist because FileMode.Open throws
			// otherwise.
			_impl = new BufferedStream(new FileStream(file_name, FileMode.Open, FileAccess.Read));
			_reader = new BinaryReader(_impl, Encoding.UTF8);
		}
		/// <summary>
		/// clean everything up
		/// </summary>
		public void close(){
			// Closing the reader also closes the stream; the second Close on the stream does
			// nothing more.
			_reader.Close();
			_impl.Close();
		}
		
		public long getCurrentPosition(){
			// A zero offset from Current only reports the logical position and does not move.
			return _impl.Seek(0, SeekOrigin.Current);
		}

		public void seekFromBeginning(long offset){
			_impl.Seek(offset, SeekOrigin.Begin);
		}
		
		public byte readByte(){
			return _reader.ReadByte();
		}
		
		public int readInt(){
			// Reads four little-endian bytes.
			return _reader.ReadInt32();
		}
		
		public string readString(){
			// Expects the 7-bit length prefix written by BinaryWriter.
			return _reader.ReadString();
		}

	}
}
