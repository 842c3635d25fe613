using System;
using System.IO;

using ibex4.exceptions;

namespace ibex4.licensing
{
	/// <summary>
	/// Validates the production licence: finds the licence file and has its key checked by
	/// OldGenerator.setRuntimeKey. Without a file, or with a key that is not accepted,
	/// validation throws and the caller runs in evaluation mode.
	/// </summary>
	internal class InternalGenerator : OldGenerator
	{
		public InternalGenerator()
		{
		}

		public void validate()
		{
			string key = null;
			FileStream fs = findLicense();
			if (fs == null)
				throw new IbexException("production license not found");

			using (StreamReader reader = new StreamReader(fs))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();
					if (line.Length > 0)
					{
						key = line;
						break;
					}
				}
			}

			if (key == null)
				throw new IbexException("production license file holds no key");

			setRuntimeKey(key);

			if (!getRuntimeLicensed())
				throw new IbexException("production license key is invalid");
		}
	}
}
