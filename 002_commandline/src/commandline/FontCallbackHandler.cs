using System;
using ibex4;

/// <summary>
///
/// A handler for font files.
///
/// When rendering, the document asks this callback for font files that
/// are identified by a callback name.  A few known identifiers are mapped
/// to font files on disk and the raw bytes of that file are returned.
///
/// If the identifier is unknown or the file cannot be read, the problem is
/// logged and <code>null</code> is returned.
/// 
/// </summary>
public class FontCallbackHandler: IFontCallback
{
	public byte[] getFont(System.String identifier)
	{
		System.String path;
		if ("ibex:callback:helveticaneuelt cond pfm".Equals(identifier))
		{
			path = "lte50874.Pfm";
		}
		else if ("ibex:callback:helveticaneuelt cond pfb".Equals(identifier))
		{
			path = "lte50874.Pfb";
		}
		else if ("ibex:callback:arial".Equals(identifier))
		{
			path = "c:\\windows\\fonts\\VLADIMIR.TTF";
		}
		else
		{
			path = null;
		}

		if (path == null)
		{
			ibex4.logging.Logger.getLogger().severe("no file found for " + identifier);
			return null;
		}

		try
		{
			// create a buffer for the reader.  Read the file as raw bytes
			System.IO.FileStream reader = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
			byte[] buffer = new byte[reader.Length];

			using (reader)
			{
				reader.Read(buffer, 0, buffer.Length);
			}

			return buffer;
		}
		catch (System.Exception e)
		{
			ibex4.logging.Logger.getLogger().severe(e.Message);
			return null;
		}
	}
}
