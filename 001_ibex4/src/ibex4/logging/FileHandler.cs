using System;
using System.IO;
using System.Text;

namespace ibex4.logging
{
	/// <summary>
	/// Writes log records to a file, one line each. The file is created (or emptied) when
	/// the handler is made and is flushed after every record.
	/// </summary>
	public class FileHandler : Handler
	{
		private readonly object _lock = new object();
		private StreamWriter _writer;

		public FileHandler(string path)
		{
			_writer = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read), new UTF8Encoding(false));
			_writer.AutoFlush = true;
		}

		public override void publish(LogRecord lr)
		{
			if (lr == null)
				return;

			lock (_lock)
			{
				if (_writer != null)
					_writer.WriteLine(lr.getTime().ToString("yyyy-MM-dd HH:mm:ss") + " " + lr.ToString());
			}
		}

		public override void close()
		{
			lock (_lock)
			{
				if (_writer != null)
				{
					_writer.Dispose();
					_writer = null;
				}
			}
		}
	}
}
