/*
 * Measures the size of a subtree: each text node adds its letter count, every other node adds one,
 * and the visitor reports itself finished once the total reaches the limit given at construction.
 */
using ibex4.logging;
using ibex4.destinations.pdf;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.destinations;
using ibex4.properties.compound;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.visitors;
using ibex4.formattingobjects.tables;

namespace ibex4.visitors {
internal class NodeCountingVisitorWithLetters : VisitorWithStack {

	//count all nodes but for text count every letter
	//stops counting when it hits max_to_count
	public NodeCountingVisitorWithLetters(int max_to_count) {
		_max_to_count = max_to_count;
	}

	public override bool getVisitFormattedElements() {
		return false;
	}

	public override bool getVisitInlineContent() {
		return false;
	}

	public override void visit(ObjectWithAttributes area) {
		// Empty text nodes add nothing, while a text node with 5 letters adds 5.
		if (area is PCDATA) {
			PCDATA p = (PCDATA)area;
			if (!p.empty()) {
				_count += p.getLetterCount();
			}
		}
		else {
			_count++;
		}
	}

	public int getCount() {
		return _count;
	}

	public void reset() {
		_count = 0;
	}

	/// <summary>
	/// The count can pass the limit: with a limit of 10 and a count of 8, a 5-letter text node
	/// makes 13 before this returns true.
	/// </summary>
	public override bool getFinished() {
		return _count >= _max_to_count;
	}

	private int _max_to_count;
	private int _count;
}
}
