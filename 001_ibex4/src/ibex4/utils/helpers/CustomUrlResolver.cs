using System;
using System.IO;
using System.Net;
using System.Xml;

using ibex4.formattingobjects;

namespace ibex4.utils.helpers
{
	/// <summary>
	/// The XmlResolver used for XSLT transformations: a relative URI (xsl:include,
	/// xsl:import, document(), external entities) is resolved against the base URI the
	/// parser gives, and, if no file is there, against the stylesheet's base URI and then
	/// each of the XML document's base URIs, taking the first location where the file exists.
	/// </summary>
	internal class CustomUrlResolver : XmlResolver
	{
		private readonly ExtendedList<Uri> _bases = new ExtendedList<Uri>();
		private readonly XmlUrlResolver _inner = new XmlUrlResolver();

		/// <param name="baseUrisXml">Base URIs (strings) of the XML document, may be null</param>
		/// <param name="baseUriXsl">Base URI of the stylesheet, may be null</param>
		public CustomUrlResolver(ExtendedList<object> baseUrisXml, string baseUriXsl)
		{
			addBase(baseUriXsl);
			if (baseUrisXml != null)
			{
				foreach (object o in baseUrisXml)
				{
					if (o != null)
						addBase(o.ToString());
				}
			}
		}

		private void addBase(string location)
		{
			Uri uri = URIHelper.toUri(location);
			if (uri != null)
				_bases.push_back(uri);
		}

		public override ICredentials Credentials
		{
			set
			{
				_inner.Credentials = value;
			}
		}

		public override Uri ResolveUri(Uri baseUri, string relativeUri)
		{
			if (relativeUri == null)
				relativeUri = "";

			Uri absolute;
			if (relativeUri.Length > 0 && Uri.TryCreate(relativeUri, UriKind.Absolute, out absolute))
				return absolute;

			Uri first = null;
			if (baseUri != null && baseUri.IsAbsoluteUri)
			{
				first = new Uri(baseUri, relativeUri);
				if (!first.IsFile || File.Exists(first.LocalPath))
					return first;
			}

			foreach (Uri b in _bases)
			{
				Uri candidate = new Uri(b, relativeUri);
				if (first == null)
					first = candidate;
				if (!candidate.IsFile || File.Exists(candidate.LocalPath))
					return candidate;
			}

			if (first != null)
				return first;

			return _inner.ResolveUri(baseUri, relativeUri);
		}

		public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
		{
			if (ofObjectToReturn != null && ofObjectToReturn != typeof(Stream) && ofObjectToReturn != typeof(object))
				throw new XmlException("unsupported entity type " + ofObjectToReturn.Name);

			if (absoluteUri.IsFile)
				return new FileStream(absoluteUri.LocalPath, FileMode.Open, FileAccess.Read, FileShare.Read);

			return _inner.GetEntity(absoluteUri, role, ofObjectToReturn);
		}
	}
}
