using System;

namespace ibex4.logging
{
	/// <summary>
	/// Receives the records that a Logger publishes and sends them somewhere (the console,
	/// a file, a client's callback). Disposing the handler closes it.
	/// </summary>
	public abstract class Handler : IDisposable
	{
		private bool _disposed;

		/// <summary>
		/// Sends one record to wherever this handler writes.
		/// </summary>
		public abstract void publish(LogRecord lr);

		/// <summary>
		/// Flushes and releases what the handler writes to; it publishes nothing afterwards.
		/// </summary>
		public abstract void close();

		public void Dispose()
		{
			if (_disposed)
				return;

			_disposed = true;
			close();
			GC.SuppressFinalize(this);
		}
	}
}
