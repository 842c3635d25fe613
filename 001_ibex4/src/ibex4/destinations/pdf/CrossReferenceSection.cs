/*
 * Writes a PDF cross-reference table: the xref keyword, one subsection header starting at object 0
 * with the entry count, and then one fixed-width line per entry. Entry 0 is always written as the
 * free entry with generation 65535; every other entry is marked in use at the byte offset the
 * caller stored in the array returned by getOffsets.
 */
using ibex4.interfaces;
using ibex4.renderer;
using System.Text;

namespace ibex4.destinations.pdf {
	class CrossReferenceSection : IWriteableAsPDF {
		private long startAddress;
		private long[] _offsets;

		public CrossReferenceSection(int objects) {
			// One slot more than objects so that index 0 can hold the free entry; with objects = 3
			// the header reads "0 4".
			_offsets = new long[objects + 1];
			_offsets[0] = 0L;
		}

		public int getCountOfEntries() {
			return (_offsets.Length);
		}

		public static string putLeadingZeros(long number, int len) {
			var sb = new StringBuilder("");
			sb.Append("00000000000000000000000000000000000").Append(number);
			return sb.ToString(sb.Length - len, len);
		}

		public void writeAsPDF(RenderingContext rc) {
			var sb = new StringBuilder();

			rc.write ("xref\n")
				.write("0 ").write(getCountOfEntries()).write ("\n");

			// write each offset entry 
			for (int i = 0; i < _offsets.Length; i++) {
				sb.Length = 0;
				if (i == 0) {
					sb.AppendFormat("{0:0000000000} {1:00000} f \n", 0, 65535);
				} else {
					// PDF Line definition 1: 10 byte-offset,5 generation, type (in use or free)
					sb.AppendFormat("{0:0000000000} {1:00000} n \n", _offsets[i], 0); // 0=generation, n=InUse
				}
				rc.write(sb);
			}
		}

		public long getStartAddress() {
			return startAddress;
		}

		public void setStartAddress(long n) {
			startAddress = n;
		}

		public long[] getOffsets() {
			return _offsets;
		}
	}
}
