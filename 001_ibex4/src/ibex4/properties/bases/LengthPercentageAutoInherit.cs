using System;
using ibex4.constants;
using ibex4.ids;
using ibex4.logical;
using ibex4.regions;
using ibex4.renderer;

namespace ibex4.properties.bases
{

    /// this base will inherit, auto or a length, ie used by width, height, etc.
	[Serializable]
	internal abstract class LengthPercentageAutoInherit : LengthPercentage
	{

		/// <summary>
		/// When false, getIsAuto simply defers to the base rule. Only a percentage on a
		/// block-progression-dimension subcomponent gets the ancestor checks below.
		/// </summary>
		public bool subcomponent_of_bpd;

		public LengthPercentageAutoInherit(RenderingContext rc) : base(rc)
		{
		}

		public LengthPercentageAutoInherit(
			RenderingContext rc, 
			ePercentRefersTo refers) : base(rc)
		{
			setRefersTo(refers);
		}
		protected override bool getAllowAuto()
		{
			return true;
		}
		/// <summary>
		/// A percentage here resolves against the nearest ancestor that creates areas. It counts as
		/// auto when that ancestor's block-progression-dimension is auto or the ancestor has no
		/// style.
		/// </summary>
		public override bool getIsAuto(ObjectWithAttributes container)
		{
			if (!subcomponent_of_bpd)
			{
				return base.getIsAuto(container);
			}
			if (_type != ePropertyType.percentage)
			{
				return base.getIsAuto(container);
			}
			ObjectWithAttributes parent_which_creates_areas = getParentWhichCreatesAreas(container);

			if (parent_which_creates_areas==null)
			{
				return base.getIsAuto(container);
			}

			if (parent_which_creates_areas is FORegion 
				|| parent_which_creates_areas is SubRegion)
			{
				return base.getIsAuto(container);
			}

			// If this parent is a normal flow reference area and
			// its parent is a span reference area and
			// its parent is a main reference area then this is not auto
			if (parent_which_creates_areas is NormalFlowReferenceArea)
			{
				if (parent_which_creates_areas.getParent() is SpanReferenceArea)
				{
					if (parent_which_creates_areas.getParent().getParent() is MainReferenceArea)
					{
						return false;
					}
				}
			}

			if (parent_which_creates_areas.GetHasProperty(IIDs.STYLE))
			{
				// The percentage follows the ancestor's own block-progression-dimension, so an
				// auto ancestor makes this value auto too.
				Property x = parent_which_creates_areas.@get(IIDs.STYLE).@get(IIDs.BLOCK_PROGRESSION_DIMENSION);

				if (x.getIsAuto(parent_which_creates_areas))
				{
					return true;
				}

				return false;
			}
			else
			{
				// An ancestor with no style properties is treated as having an auto
				// block-progression-dimension.
				return true;
			}
		}

	}
}
