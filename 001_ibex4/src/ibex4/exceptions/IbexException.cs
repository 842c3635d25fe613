/*
 * Base exception for the program. It can wrap another exception, keeping it as a child and
 * building its own message from the child's type name and message.
 */
using System;

namespace ibex4.exceptions
{
	[Serializable()]
	public class IbexException : Exception
	{
		private Exception _child;

		/// <summary>
		/// Only this constructor sets _child, so getChild and getException return null for
		/// exceptions built with the other three.
		/// </summary>
		public IbexException(Exception child) : base(child.GetType().Name + " " + child.Message)
		{
			_child = child;
		}

		public IbexException(String s) : base(s)
		{
		}

		public IbexException() : base()
		{
		}

		public IbexException(String message, Exception inner_exception) : base(message, inner_exception)
		{
		}

		public virtual Exception getException()
		{
			return _child;
		}

		public bool hasChild()
		{
			return _child != null;
		}

		public Exception getChild()
		{
			return _child;
		}

		public virtual String getMessage()
		{
			return Message;
		}
	}
}
