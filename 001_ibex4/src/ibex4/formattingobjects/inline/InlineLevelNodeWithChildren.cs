/*
 * Base for inline nodes holding an ordered list of child nodes. Emptiness, the first and last
 * child and the child count all come from that list, and a null or empty list reads as no
 * children.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.formattingobjects.inline {
    internal abstract class InlineLevelNodeWithChildren : InlineLevelNode,IInlineLevelNodeWithChildren {
        protected ExtendedList<BlockOrInlineLevelNode> m_children = new ExtendedList<BlockOrInlineLevelNode>();
        public InlineLevelNodeWithChildren(RenderingContext rc) : base(rc) { }

        /// <summary>
        /// The copy gets m_children.Clone(), and every child in it is re-parented to the copy, so
        /// parent links point at r rather than at the source.
        /// </summary>
        public override object Clone() {
            InlineLevelNodeWithChildren r = (InlineLevelNodeWithChildren)base.Clone();
            if (m_children!=null) {
                r.m_children = (ExtendedList<BlockOrInlineLevelNode>)m_children.Clone();
                FormattingHelper.setParentOfAllChildrenInCollection(r,r.m_children);
            }
            return r;
        }

        public ExtendedList<BlockOrInlineLevelNode> getChildren() {
            return m_children;
        }
        public ObjectWithAttributes getLastChild() {
            if (ExtendedList<BlockOrInlineLevelNode>.empty(m_children)) return null;
            return m_children.last();
        }
        public int getCountOfChildren() {
            return ExtendedList<BlockOrInlineLevelNode>.size(m_children);
        }
        public ObjectWithAttributes getFirstChild() {
            if (ExtendedList<BlockOrInlineLevelNode>.empty(m_children)) return null;
            return m_children.first();
        }
        public override bool empty() {
            return ExtendedList<BlockOrInlineLevelNode>.empty(m_children);
        }
        public void remove_last() {
            if (m_children!=null) m_children.remove_last();
        }
        /// <summary>
        /// Visits this node before its children and skips the children once the visitor reports
        /// finished. It always pops, keeping the visitor's push and pop paired.
        /// </summary>
        public override void accept(IVisitor visitor) {
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished()) {
                if (!ExtendedList<BlockOrInlineLevelNode>.empty(m_children)) m_children.accept(visitor);
            }
            visitor.pop();
        }
    }
}
