using ibex4.logical;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.visitors {
//visit all children of node, calling the beforePositioningChildBlocks method
//on any children that require notification
//pc is the parent RenderingContext for any page created while visiting
internal class BeforePositioningChildBlocksVisitor : VisitorWithStack {
	private RenderingContext _pc;
	public BeforePositioningChildBlocksVisitor(RenderingContext pc) {
		_pc = pc;
	}

	public override  void visit(ObjectWithAttributes target) {
		if (target is IBeforePostioningChildBlocks) {
			IBeforePostioningChildBlocks node = (IBeforePostioningChildBlocks)target;
			node.beforePositioningChildBlocks(_pc);
		}
	}

	public override bool getVisitFormattedElements() {
		return false;
	}

	public override bool getVisitInlineContent() {
		return false;
	}
}
}
