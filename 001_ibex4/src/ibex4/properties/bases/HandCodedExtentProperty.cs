/*
 * Resolves a percentage extent against its container: before and after regions measure against the
 * parent's height, and start and end regions measure against its width.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class HandCodedExtentProperty : LengthPercentageInherit
	{
		public HandCodedExtentProperty(RenderingContext rc) : base(rc)
		{
		}

		override public Len getPercentageOf(ObjectWithAttributes container)
		{
			Len l;
			l = new Len();
			// This becomes the result for non-region containers or other region types: a fresh Len
			// in MPS units.
			l.units = eUnits.MPS;
			if (container is FORegion)
			{
				eRegionType rt = ((FORegion) container).getType();
				switch (rt)
				{
					case eRegionType.before:
					case eRegionType.after:
						l = getPercentageOfHeightOfParent(container);
						break;
					case eRegionType.start:
					case eRegionType.end:
						l = getPercentageOfWidthOfParent(container);
						break;
				}
			}
			return l;
		}
	}
}
