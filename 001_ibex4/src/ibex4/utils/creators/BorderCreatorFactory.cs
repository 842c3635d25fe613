/*
 * Picks the border creator for an object: table cells get BorderCreator_Cells_ClippedLines and
 * every other object BorderCreator_ClippedLines, both built from the same context, source and
 * segment list.
 */
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.utils.creators
{
    internal abstract class BorderCreatorFactory
    {
        public static BorderCreator create(RenderingContext rc, ObjectWithAttributes source, SegmentListWrapper block)
        {
            if (source is FOTableCell)
            {
                return new BorderCreator_Cells_ClippedLines(rc, source, block);
            }
            else
            {
                return new BorderCreator_ClippedLines(rc, source, block);
            }
        }
    }
}
