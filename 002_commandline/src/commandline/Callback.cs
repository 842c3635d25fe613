using System;
using ibex4.logging;

/// <summary>
///
/// This is a logging callback that allows the client to receive
/// the logging messages.
///
/// This implementation writes messages (with the 'CALLBACK' prefix) only
/// to the console.
/// 
/// </summary>
internal class Callback: Handler
{
	override public void close()
	{
	}
	
	override public void publish(LogRecord lr)
	{
		Console.WriteLine("CALLBACK:" + lr.getMessage());
	}
}
