/*
 * Block-progression range whose constructor passes true, so the minimum, optimum and maximum
 * subproperties are marked as parts of a block-progression dimension.
 */
using ibex4.constants;

namespace ibex4.properties.compound
{
    abstract internal class BlockProgressionBase : LengthPercentageRangeAutoInherit
	{
		public BlockProgressionBase(renderer.RenderingContext rc, ePercentRefersTo percent_refers_to) : base(rc, percent_refers_to, true)
		{
		}
	}
}
