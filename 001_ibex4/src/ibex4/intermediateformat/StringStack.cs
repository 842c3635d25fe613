/*
 * Wraps a non-generic Stack and casts on the way out, so callers work with strings. Pop and Peek
 * on an empty stack throw InvalidOperationException from Stack.
 */
using System.Collections;
using System.Collections.Generic;

namespace ibex4.intermediateformat
{
    /// <summary>
    /// A stack that contains only strings
    /// </summary>
    class StringStack
    {
        private Stack _impl = new Stack();
        public void Push(string value)
        {
            _impl.Push(value);
        }
        public string Pop()
        {
            return (string)_impl.Pop();
        }

        public string Peek()
        {
            return (string)_impl.Peek();
        }

        public int size()
        {
            return _impl.Count;
        }

    }
}
