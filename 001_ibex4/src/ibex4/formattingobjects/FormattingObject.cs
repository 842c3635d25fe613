/*
 * Base node with attributes that accepts visitors. By default accept does nothing and empty
 * reports true until a subclass overrides them.
 */
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects {
    internal class FormattingObject : ObjectWithAttributes, IVisitable {
        public FormattingObject(RenderingContext rc) : base(rc) {
        }

        public virtual void accept(IVisitor visitor) {
        }

        public virtual bool empty() {
            return true;
        }
    }
}
