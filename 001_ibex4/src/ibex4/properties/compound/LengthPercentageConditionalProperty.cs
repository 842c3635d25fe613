/*
 * Length-or-percentage with a conditionality component. The retain id returns the conditionality
 * subproperty, and the length id returns this object. Setting the whole value first resets
 * conditionality to "discard". It then tries a length, then a percentage, then a "from-" function,
 * then an expression or inherit, and warns if none accepts the string.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.properties.generated;


namespace ibex4.properties.compound
{
    abstract internal class LengthPercentageConditionalProperty : Property
	{
		private LengthConditionalConditionalityProperty _retain;

		public LengthPercentageConditionalProperty(RenderingContext rc) : base(rc)
		{
			_retain = new LengthConditionalConditionalityProperty(rc);
			_type = ePropertyType.length_percentage_conditional;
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

		override public void setSpecified(RenderingContext rc, String s)
		{
			_retain.setSpecified(rc, "discard");

            if (LengthPercentage.setIfLength(this, s)) { }
            else if (LengthPercentage.setIfPercentage(this, s)) { }
            else if ((s != null) && (s.StartsWith("from-")))
            {
                base.setSpecified(rc, s);
                // Set after the base call, so the base's chosen type is overridden and the "from-"
                // text is treated as an expression.
                _type = ePropertyType.expression;
            }
            else if (!LengthPercentage.setIfExpression(this, s) && !LengthPercentage.setIfInherit(this, s))
                warnBadAttribute(s, getSpecifiedWithUnits());
        }
	}
}
