/*
 * Auto-inherit length-percentage split into minimum, optimum and maximum subproperties. All three
 * share the caller's percentage base.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;

using ibex4.properties.bases;
using ibex4.properties.generated;

namespace ibex4.properties.compound
{
    abstract internal class LengthPercentageRangeAutoInherit : LengthPercentageAutoInherit
	{
		private RangeMaximumProperty _maximum;
		private RangeOptimumProperty _optimum;
		private RangeMinimumProperty _minimum;

		public LengthPercentageRangeAutoInherit(RenderingContext rc, ePercentRefersTo percent_refers_to) : base(rc, percent_refers_to)
		{
			_maximum = new RangeMaximumProperty(rc);
			_maximum.setRefersTo(percent_refers_to);
			_optimum = new RangeOptimumProperty(rc);
			_optimum.setRefersTo(percent_refers_to);
			_minimum = new RangeMinimumProperty(rc);
			_minimum.setRefersTo(percent_refers_to);

			// Each subproperty's percentage base is set before initialise runs, so its defaults
			// are created with the right reference.
			_maximum.initialise(rc);
			_minimum.initialise(rc);
			_optimum.initialise(rc);
		}

		/// <summary>
		/// Same as the first constructor, except that each subproperty is also marked as a
		/// component of a block-progression dimension before it is initialised.
		/// </summary>
		public LengthPercentageRangeAutoInherit(RenderingContext rc, ePercentRefersTo percent_refers_to, bool base_class_is_bpd) : base(rc, percent_refers_to)
		{
			_maximum = new RangeMaximumProperty(rc);
			_maximum.setRefersTo(percent_refers_to);
			_maximum.subcomponent_of_bpd = true;
			_optimum = new RangeOptimumProperty(rc);
			_optimum.setRefersTo(percent_refers_to);
			_optimum.subcomponent_of_bpd = true;
			_minimum = new RangeMinimumProperty(rc);
			_minimum.setRefersTo(percent_refers_to);
			_minimum.subcomponent_of_bpd = true;

			_maximum.initialise(rc);
			_minimum.initialise(rc);
			_optimum.initialise(rc);
		}

		/// <summary>
		/// Returns the subproperty named by id. Any other id throws an IbexException that includes
		/// the numeric id.
		/// </summary>
		override public Property get(short id)
		{
			switch (id)
			{
				case Ids.minimum:
					return _minimum;
				case Ids.maximum:
					return _maximum;
				case Ids.optimum:
					return _optimum;
				default:
					throw new IbexException("No attribute is called '" + getName() + "." + id.ToString());
			}
		}

		/// <summary>
		/// A whole value is copied into all three components, so "10pt" makes the minimum, optimum
		/// and maximum each 10pt. This object's own base value is not set here.
		/// </summary>
		override public void setSpecified(RenderingContext rc, String s)
		{
			_maximum.setSpecified(rc, s);
			_minimum.setSpecified(rc, s);
			_optimum.setSpecified(rc, s);
		}
	}
}
