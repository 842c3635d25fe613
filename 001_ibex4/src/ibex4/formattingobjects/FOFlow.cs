/*
 * Flow formatting object whose emptiness comes from a flag set from outside through
 * setChildrenFound, not from counting its children. empty() is true until that flag is set to
 * true.
 */
using ibex4.interfaces;
using ibex4.renderer;
namespace ibex4.formattingobjects 
{ 
	internal class FOFlow : AbstractFlowOrStaticContent, AnObjectWhichDoesNotCreateAreas, IVisitable
	{
		private bool _anyChildren;
		
		public FOFlow(RenderingContext rc) : base(rc) 
		{
			
		}

		public void setChildrenFound(bool b)
		{
			_anyChildren = b;
		}

		public bool hasAnyChildren()
		{
			return _anyChildren;
		}

		public override string getDescriptionForErrorMessages()
		{
			return "flow";
		}

		public void accept(IVisitor visitor)
		{
			// The flow stays pushed on the visitor's stack for the whole visit and is popped
			// afterwards.
			visitor.push(this);
			visitor.visit(this);
			visitor.pop();
		}

		public override bool empty()
		{
			return !hasAnyChildren();
		}
	}
}
