/*
 * Pairs a block-level node with its column number and depth.
 */
namespace ibex4.hyperobjects
{
    class BlockInColumn
    {
        public ibex4.formattingobjects.BlockLevelNode block;
        public int column_number;
        public int depth;
    }
}
