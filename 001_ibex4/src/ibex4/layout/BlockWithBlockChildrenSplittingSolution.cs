using ibex4.formattingobjects;
using ibex4.logical;

namespace ibex4.layout
{
        /// <summary>
    /// This is a sub-solution in which the children which are blocks have solutions.
    /// Some of them may have been optimized, and some of them may have not (because they were narrow),
    /// and may have to be looked at again because they are still not OK.
    /// </summary>
        internal class BlockWithBlockChildrenSplittingSolution : VerticalChildrenSolution
    {
        /// <summary>
        /// Adds no state of its own; all behaviour comes from VerticalChildrenSolution, built
        /// around the object being split.
        /// </summary>
        public BlockWithBlockChildrenSplittingSolution(ObjectWithAttributes splitee)
            : base(splitee)
        {
        }
    }
}
