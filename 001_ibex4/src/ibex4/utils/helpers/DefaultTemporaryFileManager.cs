using System;
using System.IO;

namespace ibex4.utils.helpers
{
	/// <summary>
	/// Hands out a new, unique file name in the system's temporary directory on each call,
	/// so that documents generated at the same time (in several threads or processes)
	/// never share an intermediate file.
	/// </summary>
	internal class DefaultTemporaryFileManager : ITemporaryFileManager
	{
		public DefaultTemporaryFileManager()
		{
		}

		public string getFileName()
		{
			return Path.Combine(Path.GetTempPath(), "ibex-" + Guid.NewGuid().ToString("N") + ".tmp");
		}
	}
}
