/*
 * Inline marking where marginalia number _marginalia_number sits; getRenderEvenIfEmpty returns
 * true, so the anchor is kept even with no content.
 */
using ibex4.collections;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.renderer;

namespace ibex4.formattingobjects.inline {
    internal class FOInlineMarginaliaAnchor : FOInline {
        private int _marginalia_number = 0;
        public FOInlineMarginaliaAnchor(RenderingContext rc, int number) : base(rc)
        {
            _marginalia_number = number;
        }

        public override bool getRenderEvenIfEmpty() => true;

        public int getMarginaliaNumber() => _marginalia_number;
    }
}
