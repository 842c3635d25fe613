/*
 * An inline node marking where a footnote is referenced: it takes no inline width, writes nothing
 * to the PDF, and reports the footnote number of its owner when that owner is a footnote-anchor
 * inline.
 */
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline
{
    class FootnoteAnchor : InlineLevelNode, IPDFWritable
    {
        FOInlineFootnoteAnchor m_owner = null;

        public FootnoteAnchor(RenderingContext rc, FOInline owner) : base(rc)
        {
            if (owner is FOInlineFootnoteAnchor)
            {
                m_owner = (FOInlineFootnoteAnchor)owner;
            }
        }

        public override void accept(IVisitor visitor)
        {
            visitor.push(this);
            visitor.visit(this);
            visitor.pop();
        }

        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine)
        {
            allocation_ipd = 0;
        }

        public int getFootnoteNumber()
        {
            // An owner of any other type leaves m_owner null, which gives 0.
            if (m_owner == null) return 0;    // substitute value for certain tests
            else return m_owner.getFootnoteNumber();
        }

        public IPDFWriter getWriter()
        {
            return new NoWriter();
        }
    }
}
