/*
 * A plain integer rectangle for an image clipping area: left and top offsets plus its inline and
 * block extents.
 */
namespace ibex4.utils
{
    class ClipRect
    {
        public int left;
        public int top;
        public int inline_progression_dimension; // width
        public int block_progression_dimension; // height
    }
}
