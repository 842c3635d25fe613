/*
 * Abstract placer whose text-transform hook applies the transform only to PCDATA areas; other
 * inline areas pass through unchanged.
 */
using ibex4.collections;
using ibex4.formattingobjects.inline;

namespace ibex4.layout {

    /// <summary>
    /// Place text
    /// </summary>
    abstract class TextTransformElementPlacer : AbstractInlinePlacer {

        public TextTransformElementPlacer(PlacerBehaviour beh)
            : base(beh) {
        }

        protected override void applyTextTransform(AreaStack stack, InlineLevelNode inlineArea) {
            if (inlineArea is PCDATA) {
                PCDATA pageNumberArea = (PCDATA)inlineArea;
                pageNumberArea.applyTextTransform();
            }
        }
    }
}
