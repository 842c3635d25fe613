/*
 * Reads the border-collapse and border-separation properties of a formatting object.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.utils.helpers;

namespace ibex4.utils.helpers
{
	internal abstract class SeparationHelper
	{
		public static bool getIsSeparate(ObjectWithAttributes source)
		{
			string val = source.get(Property._border_collapse).getString(source);
			// Only the exact string "separate" counts as separate; any other value, including
			// null, is treated as collapse by getIsCollapse.
			if ("separate".Equals(val))
			{
				return true;
			}
			else
				return false;
		}
		public static bool getIsCollapse(ObjectWithAttributes source)
		{
			return !getIsSeparate(source);
		}

		public static int getBlockProgressionDimension(ObjectWithAttributes source)
		{
			// The cast expects border-separation to be a BorderSeparationProperty; its
			// block-progression component is resolved against source.
			ibex4.properties.generated.BorderSeparationProperty seppropz = (ibex4.properties.generated.BorderSeparationProperty)source.get(Property._border_separation);
			return seppropz.get(ibex4.logical.FunctionLiterals.block_progression_dimension).getMps(source);

		}
		public static int getInlineProgressionDimension(ObjectWithAttributes source)
		{
			// Same as above, for the inline-progression component.
			ibex4.properties.generated.BorderSeparationProperty seppropz = (ibex4.properties.generated.BorderSeparationProperty)source.get(Property._border_separation);
			ibex4.properties.Property prop_x = seppropz.get(FunctionLiterals.inline_progression_dimension);
			return prop_x.getMps(source);
		}
	}
}
