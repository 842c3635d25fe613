/*
 * Base for word-like inline nodes that turn the Run objects they created into placement records on
 * an annotation. Width is recalculated only when the word is empty, and the default writer is the
 * shared WriterFactory.wordWriter.
 */
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.writers;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.fonts;
using ibex4.utils.columnwidthcalcs;
using ibex4.xml;

namespace ibex4.formattingobjects.inline {
    internal abstract class WordBase : InlineLevelNode {
        protected ExtendedList<object> m_text_objects_created_by_this_word;
        public WordBase(RenderingContext rc) : base(rc) { }
        public WordBase(RenderingContext rc, float fs, LogicalPage page) : base(rc) {
            setFontSize(fs);
        }
        public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) {
            if (empty()) recalculateWidth();
        }
        public virtual bool getShouldCreateTextObject(RenderingContext rc) => true;
        public virtual IPDFWriter getWriter() => WriterFactory.wordWriter;

        /// <summary>
        /// Each Run with a positive allocation bpd becomes one PlacementRecord carrying its start
        /// offset, font size, width, height and start transform; runs of height 0 or less are
        /// skipped. The list is cleared afterwards, so a second call adds nothing. A null
        /// annotation returns before clearing.
        /// </summary>
        public virtual void generatePlacementRecords(RenderingContext rc, Annotation anno) {
            if (anno == null || ExtendedList<object>.empty(m_text_objects_created_by_this_word)) return;
            foreach (Run run in m_text_objects_created_by_this_word) {
                int run_height = run.run_allocation_bpd;
                if (run_height <= 0) continue;
                int added_spacing_before = run.getLocalSpaceBeforeOffset();
                var r = new PlacementRecord();
                r.setLocalSpaceStartOffset(run.getLocalSpaceStartOffset());
                r.localSpaceBeforeOffset = added_spacing_before;
                r.localSpaceBeforeOffset=0;
                r.setCachedFontSize(run.getCachedFontSize());
                r.setWidth(run.getSourceAreaWidthMps());
                r.setHeight(run.run_allocation_bpd);
                r.setTransform(run.getTransformToStartOfRun());
                anno.addPlacementRecord(r);
            }
            m_text_objects_created_by_this_word.clear();
        }

        public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth) {
            AutoData d = new AutoData();
            if (checkForSpecifiedWidths(d)) return d;
            return d;
        }
        /// <summary>
        /// Leaf visit: push, visit, pop, with no children to walk.
        /// </summary>
        public override void accept(IVisitor visitor) {
            visitor.push(this);
            visitor.visit(this);
            visitor.pop();
        }

    }
}
