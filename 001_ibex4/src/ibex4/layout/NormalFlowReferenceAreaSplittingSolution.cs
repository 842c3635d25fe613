/*
 * A block splitting solution for a normal flow reference area; it adds no behaviour to its base
 * class.
 */
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.layout
{
    class NormalFlowReferenceAreaSplittingSolution : BlockSplittingSolution
    {
        public NormalFlowReferenceAreaSplittingSolution(NormalFlowReferenceArea splitee)
            : base(splitee)
        {
        }
    }
}
