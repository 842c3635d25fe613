/*
 * Specialises the float base for before-floats: the constructor passes float_style.before with the
 * given style to the base, and every split request returns null.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal class FOFloat_Before : FOFloatBase
    {
        public FOFloat_Before(RenderingContext rc, string specified_style)
            : base(rc, float_style.before, specified_style)
        {
        }

        public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack,
            FORegion region, layout.Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
        {
            // Returns null for any arguments; the region, layout solution, unpositioned blocks and
            // column number are not read.
            return null;
        }
    }
}
