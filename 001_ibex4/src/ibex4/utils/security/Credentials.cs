using System;

namespace ibex4.utils.security
{
	/// <summary>
	/// The user name, password and domain to present when fetching resources (images,
	/// attachments) from URLs that begin with a given prefix.
	/// </summary>
	internal class Credentials
	{
		public string userName;
		public string password;
		public string domain;

		public Credentials()
		{
		}
	}
}
