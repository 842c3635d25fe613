using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading
{
	/// <summary>
	/// Base of the handlers an XMLEventReader calls for the elements it knows.
	/// OnStart creates the object for the element and pushes it on the context;
	/// OnEnd by default pops it again.
	/// </summary>
	internal class XMLEventHandler
	{
		/// <summary>
		/// Called when the element starts. Handlers override it to create their object;
		/// by default a plain object is pushed, as the reader does for an element it does
		/// not handle, so that the default OnEnd finds something to pop.
		/// </summary>
		public virtual void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			evnt.context.push(new ObjectWithAttributes(rc));
		}

		/// <summary>
		/// Called when the element ends: pops the object OnStart pushed.
		/// Nothing is popped when the stack is empty (a handler such as the root's pushes nothing).
		/// </summary>
		public virtual void OnEnd(RenderingContext rc, XMLContext context)
		{
			if (context.getMainStackSize() > 0)
			{
				context.pop();
			}
		}
	}
}
