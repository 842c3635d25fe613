using System;

namespace ibex4.logging
{
	/// <summary>
	/// Writes log records to the console, one line each, on the error stream so that
	/// output the program writes to standard output (a PDF, a font list) stays clean.
	/// </summary>
	public class ConsoleHandler : Handler
	{
		public ConsoleHandler()
		{
		}

		public override void publish(LogRecord lr)
		{
			if (lr == null)
				return;

			Console.Error.WriteLine(lr.ToString());
		}

		public override void close()
		{
			Console.Error.Flush();
		}
	}
}
