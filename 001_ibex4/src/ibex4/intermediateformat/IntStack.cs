using System.Collections.Generic;


// used in page invalidation methods
namespace ibex4.intermediateformat
{
    class IntStack
    {
        /// <summary>
        /// Backed by the non-generic Stack, so each int is boxed on Push and unboxed on Pop or
        /// Peek.
        /// </summary>
        private System.Collections.Stack _impl = new System.Collections.Stack();

        /* Pushes an item onto the top of this stack. */

        public void Push(int value)
        {
            _impl.Push(value);
        }

        /* Removes the object at the top of this stack and returns that object as 
         * the value of this function.
         */
        public int Pop()
        {
            // Pop and Peek throw InvalidOperationException on an empty stack, so check size()
            // first.
            return (int)_impl.Pop();
        }
        public int Peek()
        {
            return (int)_impl.Peek();
        }
        public int size()
        {
            return _impl.Count;
        }
    }
}
