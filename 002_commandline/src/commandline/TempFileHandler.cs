/*
 * Hands out temporary names of the form ibextemp<n>.emf, using the lowest number with no existing
 * file, and deletes such files again on cleanup.
 */
using System;
using System.IO;
using System.Text;
using ibex4;

/// <summary>
///
/// Hands out numbered temporary file names and deletes those files
/// again on cleanup.
///
/// </summary>
internal class TempFileHandler: ITemporaryFileManager
{
	public System.String getFileName()
	{

		int i = 0;
		

		while(true) {
			System.Text.StringBuilder strb = new System.Text.StringBuilder();
			strb.Append("ibextemp").Append(i).Append(".emf");

			// Nothing is created here, so two calls before the first file is written return the
			// same name.
			if (!File.Exists(strb.ToString())) {
				return strb.ToString();
			}
			
			i++;
		}
	}

	public void cleanup()
	{
		int i = 0;

		while(true) {
			System.Text.StringBuilder strb = new System.Text.StringBuilder();
			strb.Append("ibextemp").Append(i).Append(".emf");
			
			if (File.Exists(strb.ToString())) {
				File.Delete(strb.ToString());
			}
			else {
				// Missing numbers up to 100 are skipped. Above 100, the first missing number ends
				// the scan: with files 0 and 150 and no 101, file 150 stays.
				if (i > 100) break;
			}

			i++;
		}
	}
}
