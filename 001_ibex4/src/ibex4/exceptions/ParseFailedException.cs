/*
 * Message-only subclass of IbexException; its one constructor never sets a child exception.
 */
using System;
using constants=ibex4.constants;
namespace ibex4.exceptions
{
	[Serializable()]
	public class ParseFailedException : IbexException 
	{
		public ParseFailedException(String s): base(s)
		{
		}
	}
}
