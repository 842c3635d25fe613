/*
 * Formats a character code as uppercase hex: everything above the low byte, padded to two digits,
 * followed by the low byte as two digits. For example, 0x41 gives 0041 and 0x1F600 gives 1F600.
 */
using System.Text;

namespace ibex4.utils {

	internal class CharUtils { 

		public static string expandcharCode(int characterCode) {
			StringBuilder returnit = new StringBuilder();
			int most_significant_byte = characterCode >> 8;
			int low_byte = (characterCode & 0xff);

			returnit.Append(System.Convert.ToString(most_significant_byte, 16));

			if (returnit.Length < 2) {

				returnit.Insert(0, "0" );

			}


			string babsif = System.Convert.ToString(low_byte, 16);


			if (babsif.Length < 2) {

				returnit.Append("0");

			}


			returnit.Append(babsif);

			return returnit.ToString().ToUpper();

		}

	}

}
