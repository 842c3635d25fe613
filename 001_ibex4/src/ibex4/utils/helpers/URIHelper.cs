using System;
using System.IO;

namespace ibex4.utils.helpers
{
	/// <summary>
	/// Resolves URLs and file names relative to a base location (a directory path or a URI).
	/// </summary>
	internal class URIHelper
	{
		private readonly Uri _base;

		/// <param name="baseURI">The base: a URI, or an absolute or relative path of a directory</param>
		public URIHelper(string baseURI)
		{
			_base = toUri(baseURI);
		}

		/// <param name="baseURI">The base as a string, used if the builder gives no absolute URI</param>
		/// <param name="builder">The base as a UriBuilder (how a Unix path is turned into a file URI)</param>
		public URIHelper(string baseURI, UriBuilder builder)
		{
			Uri uri = null;
			if (builder != null)
			{
				try
				{
					uri = builder.Uri;
					if (uri.IsFile)
					{
						// a file URI made from a path may carry doubled separators; normalise the path
						uri = new Uri(Path.GetFullPath(uri.LocalPath));
					}
				}
				catch (Exception)
				{
					uri = null;
				}
			}
			_base = (uri != null && uri.IsAbsoluteUri) ? uri : toUri(baseURI);
		}

		/// <summary>
		/// The URI of the given URL or file name: itself if absolute, else resolved against the base.
		/// </summary>
		public Uri combine(string url)
		{
			Uri absolute;
			if (Uri.TryCreate(url, UriKind.Absolute, out absolute))
				return absolute;

			if (_base == null)
				return toUri(url);

			return new Uri(_base, url);
		}

		/// <summary>
		/// Makes an absolute URI of a URI string or a file path; a directory gets a trailing
		/// separator so that names resolve inside it.
		/// </summary>
		internal static Uri toUri(string location)
		{
			if (location == null || location.Length == 0)
				return null;

			Uri uri;
			if (Uri.TryCreate(location, UriKind.Absolute, out uri) && !uri.IsFile)
				return uri;

			string path = (uri != null) ? uri.LocalPath : location;
			try
			{
				path = Path.GetFullPath(path);
				if (Directory.Exists(path) && !path.EndsWith(Path.DirectorySeparatorChar.ToString()) && !path.EndsWith("/"))
					path += Path.DirectorySeparatorChar;

				return new Uri(path);
			}
			catch (Exception)
			{
				return uri;
			}
		}
	}
}
