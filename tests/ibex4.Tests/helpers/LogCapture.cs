using System;
using System.Collections.Generic;
using ibex4.logging;

namespace ibex4.Tests.helpers
{
	/// <summary>keeps the records the library logs on the calling thread</summary>
	public class LogCapture : Handler
	{
		static readonly LogCapture instance = new LogCapture();
		/// <summary>
		/// There is one list per thread, so tests running in parallel see only their own records. A
		/// thread that never called start has no list, and publish drops its records.
		/// </summary>
		[ThreadStatic]
		static List<LogRecord> records;

		static LogCapture()
		{
			// The handler is added once, when the class is first used.
			Logger.getLogger().addHandler(instance);
		}

		/// <summary>starts a new list of what this thread logs</summary>
		public static List<LogRecord> start()
		{
			records = new List<LogRecord>();
			GC.KeepAlive(instance);
			return records;
		}

		/// <summary>whether a record of the level whose message holds the text was logged</summary>
		public static bool logged(List<LogRecord> log, Level level, string text)
		{
			foreach (LogRecord r in log)
			{
				if (r.getLevel() == level && r.getMessage() != null && r.getMessage().Contains(text))
				{
					return true;
				}
			}
			return false;
		}

		public override void publish(LogRecord lr)
		{
			if (records != null)
			{
				records.Add(lr);
			}
		}

		public override void close()
		{
		}
	}
}
