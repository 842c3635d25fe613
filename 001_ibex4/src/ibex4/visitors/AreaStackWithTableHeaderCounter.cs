/*
 * Wraps an AreaStack and counts how many table headers are on it at the moment. This lets a caller
 * ask whether the current node lies inside any header, including nested ones. Push and pop change
 * the count only for FOTableHeader entries, which keeps it in step with the stack.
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
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects;
using ibex4.visitors;
using ibex4.formattingobjects.inline;
using ibex4.renderer;

namespace ibex4.visitors {
internal class AreaStackWithTableHeaderCounter {

	private int _header_depth_counter;

	//copies the _impl stack for debugging
	public ExtendedList<ObjectWithAttributes> getImplStackCopy() {
		return _impl.getImplStackCopy();
	}

	public void push(ObjectWithAttributes target) {
		if (target != null && target is FOTableHeader) {
			_header_depth_counter++;
		}
		_impl.push(target);
	}

	public bool getInsideATableHeader() {
		return _header_depth_counter > 0;
	}

	public ObjectWithAttributes peek() {
		return _impl.peek();
	}

	public int size() {
		return _impl.size();
	}

	public ObjectWithAttributes pop() {
		// Popping an empty stack resets the counter to zero and returns null instead of failing.
		// This also clears any count left over from unbalanced pushes.
		if (_impl.size() == 0) {
			_header_depth_counter = 0;
			return null;
		}
		else {
			object o = _impl.pop();
			if (o is FOTableHeader) {
				_header_depth_counter--;
			}
			return (ObjectWithAttributes)o;
		}
	}

	private AreaStack _impl = new AreaStack();

}

}
