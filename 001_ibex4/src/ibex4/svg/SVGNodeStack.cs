/*
 * Last-in, first-out stack of SVG nodes kept in an ExtendedList whose last element is the top;
 * peek and pop return null on an empty stack instead of throwing.
 */
using ibex4.formattingobjects;
using ibex4.svg.nodes;

namespace ibex4.svg {
    class SVGNodeStack {
        private ExtendedList<object> _impl = new ExtendedList<object>();

        public int size() {
            return ExtendedList<object>.size(_impl);
        }

        public void push(Node node) {
            _impl.push_back(node);
        }

        public Node peek() {
            if (size() < 1) {
                return null;
            }
            return (Node)_impl[_impl.size() - 1];
        }

        public Node pop() {
            if (size() < 1) {
                return null;
            } else {
                Node node = (Node)_impl[_impl.size() - 1];
                _impl.remove_last();
                return node;
            }
        }

    }
}
