using ibex4.logging;
using ibex4.formattingobjects;
using ibex4.collections;
using ibex4.logical;
using ibex4.regions;
using ibex4.formattingobjects.tables;
using ibex4.destinations.pdf;
using ibex4.formattingobjects.inline;

namespace ibex4.visitors {
//a visitor that finds the node in the tree and stores it stack path to be a list in the found stack variable
internal class WordFindingVisitor : VisitorWithStack {

	public WordFindingVisitor(ObjectWithAttributes target) {
		_target = target;
	}


	//what we want to find
	private ObjectWithAttributes _target;
	//the path up to where we found it or an empty list
	private ExtendedList<ObjectWithAttributes> _found_stack = new ExtendedList<ObjectWithAttributes>();
	//true if we have found it
	private bool _found;

	public bool getFound() {
		return _found;
	}

	public override bool getVisitFormattedElements() {
		return false;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	public override void visit(ObjectWithAttributes target) {
		if (target == _target) {
			_found_stack = getImplStackCopy();
			_found = true;
		}
	}

	public ExtendedList<ObjectWithAttributes> getFoundStack() {
		return _found_stack;
	}

	public override bool getFinished() {
		return _found;
	}
}
}
