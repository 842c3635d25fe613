using ibex4.renderer;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.logical;
using ibex4.utils.columnwidthcalcs;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// LineCreationTrigger is a pseudo-class which corresponds to no-xml structure.
	/// It marks a place in the inline list of characters where a line must end.
	/// That is all
	/// </summary>
	class LineCreationTrigger : InlineLevelNode, IPDFWritable
	{
        public LineCreationTrigger(RenderingContext rc) : base(rc)
		{
		}
        /// <summary>
        /// An empty AutoData, so a forced line end adds nothing to automatic width calculation.
        /// </summary>
        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
        {
            AutoData data = new AutoData();
            return data;
        }

		public IPDFWriter getWriter()
		{
			// Writes nothing; a new NoWriter is returned on each call.
			return new NoWriter();
		}

        /// <summary>
        /// Takes no inline width, so ending the line here does not move other content.
        /// </summary>
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
		{
			allocation_ipd = 0;
		}

		public override void accept(IVisitor visitor)
		{
			// The node stays pushed while it is visited; keep push and pop balanced.
			visitor.push(this);
			visitor.visit(this);
			visitor.pop();
		}
    }
}
