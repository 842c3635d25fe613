/*
 * Serializable IbexException subclass whose message text comes from the caller.
 */
using System;

namespace ibex4.exceptions
{
	[Serializable]
	public class IncorrectEditionKeyException : IbexException
	{
		public IncorrectEditionKeyException(string msg) : base(msg)
		{}
	}
}
