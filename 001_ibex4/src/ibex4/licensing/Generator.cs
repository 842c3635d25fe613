using System;

namespace ibex4.licensing
{
	/// <summary>
	/// The name of the production licence file and the location the user gave for it, if
	/// any; OldGenerator.findLicense looks there first and then beside the assemblies and in
	/// the current and system directories.
	/// </summary>
	internal class Generator
	{
		/// <summary>
		/// File name of the production licence.
		/// </summary>
		public static readonly string LICENSE = "xmlpdf.lic";

		private static string _licenseFileLocation = null;
		private static bool _locationWasSetByUser = false;
		private static readonly object _lock = new object();

		/// <summary>
		/// True once a licence file location has been given.
		/// </summary>
		public static bool getLocationWasSetByUser()
		{
			lock (_lock)
			{
				return _locationWasSetByUser;
			}
		}

		/// <summary>
		/// The full path of the licence file as given, or null.
		/// </summary>
		public static string getLicenseFileLocation()
		{
			lock (_lock)
			{
				return _licenseFileLocation;
			}
		}

		/// <summary>
		/// Gives the full path of the licence file; null or empty forgets it.
		/// </summary>
		public static void setLicenseFileLocation(string path)
		{
			lock (_lock)
			{
				_licenseFileLocation = string.IsNullOrEmpty(path) ? null : path;
				_locationWasSetByUser = _licenseFileLocation != null;
			}
		}
	}
}
