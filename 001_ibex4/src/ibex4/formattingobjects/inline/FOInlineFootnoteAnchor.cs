/*
 * Inline marking where footnote number _footnote_number sits; getRenderEvenIfEmpty returns true,
 * so the anchor stays in layout even with no content.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
    internal class FOInlineFootnoteAnchor : FOInline {
        private int _footnote_number = 0;
        public FOInlineFootnoteAnchor(RenderingContext rc, int number) : base(rc)
        {
            _footnote_number = number;
        }

        public override bool getRenderEvenIfEmpty() => true;

        public int getFootnoteNumber() => _footnote_number;
    }
}
