using System;

namespace ibex4.logging
{
	/// <summary>
	/// One message passed by the Logger to its handlers: its level, its text and the
	/// exception that caused it, if any.
	/// </summary>
	public class LogRecord
	{
		private readonly Level _level;
		private readonly string _message;
		private readonly Exception _thrown;
		private readonly DateTime _time;

		public LogRecord(Level level, string message, Exception thrown)
		{
			_level = level;
			_message = message;
			_thrown = thrown;
			_time = DateTime.Now;
		}

		public Level getLevel()
		{
			return _level;
		}

		/// <summary>
		/// The text of the message; if it was logged with an exception only, the exception's message.
		/// </summary>
		public string getMessage()
		{
			if (_message == null && _thrown != null)
				return _thrown.Message;

			return _message;
		}

		public DateTime getTime()
		{
			return _time;
		}

		/// <summary>
		/// The record as one line of text: level, message and the exception's message.
		/// Messages logged at the ALWAYS level are given as they are.
		/// </summary>
		public override string ToString()
		{
			string text = _message;
			if (_thrown != null)
				text = (text == null) ? _thrown.Message : text + ": " + _thrown.Message;
			if (_level == Level.ALWAYS)
				return text;

			return _level.ToString() + ": " + text;
		}
	}
}
