/*
 * Adapts a table caption to the generic block splitter. Split heads are new captions, only
 * block-level children are appended to a head, and the splitting solution used is the same one
 * used for table cells.
 */
namespace ibex4.formattingobjects.tables
{
    using ibex4.layout;
    using ibex4.logical;
    using ibex4.renderer;

    internal class SolutionHelperAdaptor_FOTableCaption : SolutionHelperAdaptor_BlockWithBlockLevelChildren
    {
        FOTableCaption _tc;
        public SolutionHelperAdaptor_FOTableCaption(FOTableCaption cell)
            : base(cell)
        {
            _tc = cell;
        }

        public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
        {
            return new FOTableCaption(rc);
        }

        public override void addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
        {
            // Any other head or child type is ignored silently, so nothing is added.
            if (!(head is FOTableCaption) || !(child is BlockLevelNode))
            {
                return;
            }
            FOTableCaption ar = (FOTableCaption)head;
            ar.push_back((BlockLevelNode)child);
        }

        public override Solution getClassSpecificSolution()
        {
            return new TableCellSplittingSolution(_tc);
        }
    }
}
