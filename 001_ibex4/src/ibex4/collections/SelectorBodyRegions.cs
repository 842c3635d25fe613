using System;

using ibex4.constants;
using ibex4.regions;

namespace ibex4.collections
{
	/// <summary>
	/// Selects the body regions (region-body) among the regions used on a page.
	/// </summary>
	internal class SelectorBodyRegions : ListSelector
	{
		public SelectorBodyRegions()
		{
		}

		public override bool include_in_subset(object test)
		{
			FORegion region = test as FORegion;
			return region != null && region.getType() == eRegionType.body;
		}
	}
}
