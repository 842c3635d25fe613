using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.layout;

namespace ibex4.visitors {
/// <summary>
/// Collects the FOBlocks which have formatted lines or blocks into a list.
/// </summary>
/// <remarks>
/// this is a visitor which finds FOBlock-s and we don't want to visit inline contents</remarks>
class FindNonEmptyFOBlockVisitor : VisitorWithStack {
    private RenderingContext _rc;
    private ExtendedList<object> _all_blocks;
    /// <summary>
    /// The caller owns all_blocks; matches are appended to it in visit order.
    /// </summary>
    public FindNonEmptyFOBlockVisitor(RenderingContext rc, ExtendedList<object> all_blocks) {
        _rc = rc;
        _all_blocks = all_blocks;
    }
    public override bool getVisitFormattedElements() {
        return true;
    }
    /// <summary>
    /// Inline content is not visited, so only block-level FOBlocks are reached.
    /// </summary>
    public override bool getVisitInlineContent() {
        return false;
    }
    public override void visit(ObjectWithAttributes target) {
        if (target is FOBlock) {
            FOBlock fo_block = (FOBlock)target;
            // Blocks with no formatted lines or blocks are left out, and the list is never cleared
            // here.
            if (fo_block.getFormattedLinesAndBlocksCount() > 0) {
                _all_blocks.push_back(target);
            }
        }
    }
}
}
