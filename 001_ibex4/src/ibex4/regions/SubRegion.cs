/*
 * Holds an ordered list of span reference areas and forwards work down to them. After layout,
 * performPostLayoutExpansionAndAlignment first lets a vertical alignment helper position this
 * subregion in its parent region. It then collects every block from every span and normal-flow
 * area and asks each block to expand and align itself. The list is typed as objects, but the
 * traversals cast each element to SpanReferenceArea, so only span areas should be added. Visitors
 * reach the spans through accept, and Dispose empties the list.
 */
using System;
using System.Collections;
using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.regions {
    /// <summary>
    /// A SubRegion is MainReferenceArea or one column of of a Region.
    /// </summary>
    internal class SubRegion : FormattingObject, IVisitable, IDisposable, IPDFWritable, IEnumerable, AReferenceArea {
        public SubRegion(RenderingContext rc)
            : base(rc) {
        }

        public override bool empty() {
            // Empty when there are no span areas, whether or not those spans contain blocks;
            // getHasNothingInIt looks deeper.
            return ExtendedList<Object>.empty(m_span_reference_areas);
        }

        public void deleteAllSpanReferenceAreas() {
            if (!ExtendedList<Object>.empty(m_span_reference_areas)) {
                m_span_reference_areas.clear();
            }
        }

        /// <summary>
        /// Appends the span and returns this so several pushes can be chained.
        /// </summary>
        public SubRegion push_back(SpanReferenceArea sra) {
            m_span_reference_areas.push_back(sra);
            return this;
        }

        public void performPostLayoutExpansionAndAlignment(RenderingContext rc) {
            // The helper comes from the rendering context and may be null, in which case no
            // alignment is done. When present it receives the parent cast to FORegion, so the
            // parent must be one.
            VerticalAlignmentHelperForSubRegion ha = rc.getVerticalAlignmentHelper(this);
            if (ha != null) {
                ha.align((FORegion)getParent(), this);
            }

            // Alignment runs before the per-block step. The blocks are first gathered from all
            // spans and their areas into one flat list.
            ExtendedList<BlockLevelNode> lsp_list = getPositionedBlocksFromAll_SRA_NRA();
            // Look through tree. Call PPLEA on all BlockLevelNode s.
            foreach (BlockLevelNode ob in lsp_list) {
                ob.performPostLayoutExpansionAndAlignment(rc);
            }
        }

        public ExtendedList<BlockLevelNode> getPositionedBlocksFromAll_SRA_NRA() {
            // Each span appends into the same fresh list, so blocks come out span by span in list
            // order.
            ExtendedList<BlockLevelNode> result = new ExtendedList<BlockLevelNode>();
            foreach (SpanReferenceArea sra in m_span_reference_areas) {
                sra.getPositionedBlocksFromAll_SRA_NRA(result);
            }

            return result;
        }

        /// <summary>
        /// Only empties the span list; the spans themselves are not disposed.
        /// </summary>
        public void Dispose() {
            m_span_reference_areas.clear();
        }

        /// <summary>
        /// Gives the flow this subregion's own parent rather than the subregion; subclasses may
        /// override this to choose differently.
        /// </summary>
        protected virtual void setParentOfFlowToRegionOrSubRegion(ObjectWithAttributes flow) {
            flow.setParent(this.getParent());
        }

        public override void accept(IVisitor visitor) {
            // Visits this subregion, then its spans unless the visitor has finished, and always
            // pops.
            visitor.push(this);
            visitor.visit(this);
            if (!visitor.getFinished()) {
                if (!ExtendedList<Object>.empty(m_span_reference_areas)) {
                    m_span_reference_areas.accept(visitor);
                }
            }
            visitor.pop();
        }

        public ExtendedList<Object> getSRAs() {
            // Returns the field itself, not a copy, so changes made by the caller affect this
            // subregion.
            return m_span_reference_areas;
        }

        public SpanReferenceArea getSRA_first() {
            // Casts the first element, so the first item must be a SpanReferenceArea.
            return (SpanReferenceArea)m_span_reference_areas.first();
        }

        public int getSpanReferenceAreaCount() {
            if (ExtendedList<Object>.empty(m_span_reference_areas)) {
                return 0;
            }
            else {
                return m_span_reference_areas.size();
            }
        }

        public SpanReferenceArea getSpanReferenceAreaBeforeThisOne(SpanReferenceArea other) {
            if (ExtendedList<Object>.empty(m_span_reference_areas) || other == null) {
                return null;
            }

            Object prev_element = null;
            // Linear scan by reference: the loop stops at other and remembers the element before
            // it. For [A, B, C], other C gives B and other A gives null. If other is absent the
            // scan ends holding C, so the last span is returned.
            for (int i = 0; i < m_span_reference_areas.size(); i++) {
                Object element = m_span_reference_areas.getAt(i);
                if (other == element) {
                    break;
                }
                prev_element = element;
            }

            // The type check also turns a predecessor that is not a span into null.
            if (prev_element != null && prev_element is SpanReferenceArea) {
                return (SpanReferenceArea)prev_element;
            }
            else {
                return null;
            }
        }

        public IPDFWriter getWriter() {
            return new SubRegionWriter();
        }

        /// <summary>
        /// Get enumerator on our children.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator() {
            if (m_span_reference_areas == null) {
                return new ExtendedList<Object>().GetEnumerator();
            }
            else {
                return m_span_reference_areas.GetEnumerator();
            }
        }

        public int size() {
            if (m_span_reference_areas == null) {
                return 0;
            }
            else {
                return m_span_reference_areas.size();
            }
        }

        public void clear() {
            if (m_span_reference_areas != null) {
                m_span_reference_areas.clear();
            }
        }

        public void add_range(IEnumerable other) {
            // Recreates the list if it is null before appending every element of other.
            if (m_span_reference_areas == null) {
                m_span_reference_areas = new ExtendedList<Object>();
            }
            m_span_reference_areas.add_range(other);
        }

        /// <summary>
        /// Remove the last span reference area.
        /// </summary>
        public void remove_last() {
            if (m_span_reference_areas != null) {
                m_span_reference_areas.remove_last();
            }
        }

        public Object last() {
            if (m_span_reference_areas == null) {
                return null;
            }
            else {
                return m_span_reference_areas.last();
            }
        }

        /// <summary>
        /// Return true if this region has no blocks in it.
        /// </summary>
        /// <returns></returns>
        public bool getHasNothingInIt() {
            if (m_span_reference_areas == null) {
                return true;
            }

            // True only if every span reports nothing in it, so one span with a positive-height
            // block makes the result false.
            foreach (SpanReferenceArea sra in m_span_reference_areas) {
                if (!sra.getHasNothingInIt()) {
                    return false;
                }
            }

            return true;
        }

        protected ExtendedList<Object> m_span_reference_areas = new ExtendedList<Object>();
    }
}
