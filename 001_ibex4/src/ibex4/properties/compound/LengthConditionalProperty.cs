/*
 * Length with a conditionality component. The retain id returns the separate conditionality
 * subproperty, and the length id returns this object itself.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.properties.generated;

namespace ibex4.properties.compound
{
    abstract internal class LengthConditionalProperty : Property
	{
		private LengthConditionalConditionalityProperty _retain;

		public LengthConditionalProperty(RenderingContext rc) : base(rc)
		{
			_retain = new LengthConditionalConditionalityProperty(rc);
			_type = ePropertyType.length_conditional;
		}

		override public Property get(short id)
		{
			switch (id)
			{
				case Ids.condRetain:
					return _retain;
				case Ids.condLength:
					return this;
				default:
					throw new IbexException("No attribute is called '" + getName() + "." + id.ToString());
			}
		}

		override public void setSpecified(RenderingContext rc, string s)
		{
			// Every whole-value assignment resets conditionality to "discard". A conditionality
			// value set directly therefore survives only if it is applied after this call.
			base.setSpecified(rc, s);
			_retain.setSpecified(rc, "discard");
		}
	}
}
