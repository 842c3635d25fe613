/*
 * Base for tree visitors that tracks the current path. Push and pop mirror each node onto an area
 * stack that also counts table headers, and FOTable nodes go onto a second stack as well.
 * Subclasses choose which content to visit and when to stop; by default they never stop and are
 * not break finders.
 */
using System.Collections;
using ibex4.logical;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;

namespace ibex4.visitors {
internal abstract class VisitorWithStack : IVisitor {

	// copies the stack so that you can debug it
	public ExtendedList<ObjectWithAttributes> getImplStackCopy() {
		return m_stack.getImplStackCopy();
	}

	protected AreaStackWithTableHeaderCounter m_stack = new AreaStackWithTableHeaderCounter();

	private Stack _stack_of_tables = new Stack();

	protected ObjectWithAttributes peek() {
		return m_stack.peek();
	}

	public virtual void push(ObjectWithAttributes target) {
		m_stack.push(target);
		if (target is FOTable) {
			_stack_of_tables.Push(target);
		}
	}

	/// <summary>
	/// The table stack is popped only when the popped node is an FOTable, so both stacks stay in
	/// step.
	/// </summary>
	public virtual void pop() {
		object elem = m_stack.pop();
		if (elem is FOTable) {
			_stack_of_tables.Pop();
		}
	}

	public virtual bool getFinished() {
		return false;
	}

	/// <summary>
	/// Returns the innermost table on the current path, or null when the walk is outside any table.
	/// </summary>
	protected FOTable getContainingTable() {
		if (_stack_of_tables.Count == 0) {
			return null;
		}
		return (FOTable)_stack_of_tables.Peek();
	}

	public abstract bool getVisitFormattedElements();
	public abstract bool getVisitInlineContent();
	public abstract void visit(ObjectWithAttributes target);

	public virtual bool getIsaBreakFindingVisitor() {
		return false;
	}
}
}
