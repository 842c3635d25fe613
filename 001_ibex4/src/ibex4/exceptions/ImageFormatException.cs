/*
 * Exception for image format problems that keeps a file name and, when that name is not null, puts
 * "File:" and the name before the base message.
 */
namespace ibex4.exceptions
{
	using System;

	[System.SerializableAttribute]
	public class ImageFormatException : IbexException
	{
		public ImageFormatException(String fileName, String s)
			: base(s)
		{
			this._fileName = fileName;
		}
		
		public override String getMessage()
		{
			if (_fileName != null)
			{
				return "File:" + _fileName + " " + base.getMessage();
			}
			else
			{
				return base.getMessage();
			}
		}
		private String _fileName;
	}
}
