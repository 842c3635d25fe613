/*
 * Applies a region's display-align to a sub-region. The value is read from the region's property,
 * evaluated for the sub-region. auto leaves the sub-region untouched, and any other value is
 * passed to alignCollection with the list from getSRAs.
 */
using System;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;
using ibex4.utils;

namespace ibex4.utils
{
	internal class VerticalAlignmentHelperForSubRegion : Aligner
	{
		public  void align(FORegion region, SubRegion subregion)
		{
			string vertAlign = region.get_display_align_property.getString(subregion);
    	if ("auto".Equals(vertAlign)) return;

			ExtendedList<Object> sras = subregion.getSRAs();
    	alignCollection(subregion, vertAlign, sras);
		}
	}
}
