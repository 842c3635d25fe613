/*
 * Adapts a normal-flow reference area to the generic split adaptor. Child access, emptiness and
 * removal are delegated to the wrapped area, and floats are marked as unsplittable. Splitting
 * creates a fresh empty area of the same class as the head, and children are appended to that head
 * only when both types fit. The class-specific Solution is a new splitting solution built over the
 * wrapped area on each call.
 */
namespace ibex4.regions
{
    using ibex4.formattingobjects;
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;

    internal class SolutionHelperAdaptor_NRA : SolutionHelperAdaptor
    {
        private NormalFlowReferenceArea _nfra;

        public SolutionHelperAdaptor_NRA(NormalFlowReferenceArea block) : base(block)
        {
            this._nfra = block;
        }

        /// <summary>
        /// Returning true makes callers update their list of unpositioned blocks for this area
        /// type.
        /// </summary>
        public override bool updateUnpositionedBlockList()
        {
            return true;
        }

        public override bool empty()
        {
            return this._nfra.empty();
        }

        /// <summary>
        /// Overrides the throwing base version, and returns null on an empty area instead of
        /// failing.
        /// </summary>
        public override ObjectWithAttributes first()
        {
            if (this._nfra.empty())
            {
                return null;
            }
            return this._nfra.first();
        }

        public override int getChildElementsSize()
        {
            return this._nfra.size();
        }

        public override ObjectWithAttributes getChildElementAt(int index)
        {
            return (ObjectWithAttributes)this._nfra.getAt(index);
        }

        public override ObjectWithAttributes remove_first()
        {
            if (this._nfra.empty())
            {
                return null;
            }
            return (ObjectWithAttributes)this._nfra.remove_first();
        }

        /// <summary>
        /// Floats are the only objects reported as unsplittable; every other type can be split.
        /// </summary>
        public override bool getTypeCannotBeSplit(ObjectWithAttributes obj)
        {
            if (obj is FOFloatBase)
            {
                return true;
            }
            return false;
        }

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new NormalFlowReferenceArea(rc);
        }

        /// <summary>
        /// The child is appended only when the head is a normal-flow reference area and the child
        /// is a block-level node; any other combination is ignored without an error.
        /// </summary>
        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            if (!(head is NormalFlowReferenceArea) || !(child is BlockLevelNode))
            {
            }
            else
            {
                NormalFlowReferenceArea head_nfra = (NormalFlowReferenceArea)head;
                head_nfra.push_back((BlockLevelNode)child);
            }
        }

        public override Solution getClassSpecificSolution()
        {
            return new NormalFlowReferenceAreaSplittingSolution(this._nfra);
        }
    }
}
