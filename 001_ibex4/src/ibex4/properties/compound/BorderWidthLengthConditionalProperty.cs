using System;
using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.exceptions;
using ibex4.properties.generated;

namespace ibex4.properties.compound
{

	/// <summary>
	///  A compound property for setting all the border widths.
	/// </summary>

	internal abstract class BorderWidthLengthConditionalProperty : Property	{
		/// <summary>
		/// retain or discard.
		/// </summary>
		private LengthConditionalConditionalityProperty _retain;

		/// <summary>
		/// the sub specifiers
		/// discard or retain
		/// </summary>
		public BorderWidthLengthConditionalProperty(RenderingContext rc) : base(rc) {
			_retain= new LengthConditionalConditionalityProperty(rc);
			_type= ePropertyType.border_width_length_conditional;
		}

		/// <summary>
		/// is conditionality is set to retain?
		/// </summary>
		/// <returns></returns>
		public bool getRetain() {
			return _retain.getSpecifiedEquals("retain");
		}

		public override Property get(short id) {
			switch(id) {
				// 288 returns the conditionality subproperty. 289 returns this object, which holds
				// the length part.
				case 288:
					return _retain;
				case 289:
					return this;
				default:
					throw new IbexException("No attribute is called '" + getName() + "." + id);
			}
		}
		
		/// <summary>
		/// need to translate into a length..
		/// </summary>
		/// <param name="s"></param>
		public override void setSpecified(RenderingContext rc, String s) {
			// Keywords become 1pt, 2pt or 3pt only when rc is non-null. With a null rc the keyword
			// is left as is and fails the length test below.
			if ("thin".Equals(s)) {
				if (rc!=null) s="1pt";
			} else if ("medium".Equals(s)) {
				if (rc!=null) s="2pt";
			} else if ("thick".Equals(s)) {
				if (rc!=null) s="3pt";
			}
				
			if (!LengthPercentage.setIfLength(this,s)) {
				// Any value other than a plain length resets conditionality to discard. A plain
				// length leaves the current conditionality untouched.
				_retain.setSpecified(rc,"discard");
				bool keyword = "thin".Equals(s) || "medium".Equals(s) || "thick".Equals(s);
				// Unconverted keywords are accepted silently. Anything that is not an expression
				// or inherit is warned about.
				if (!keyword && !LengthPercentage.setIfExpression(this,s) && !LengthPercentage.setIfInherit(this,s)) warnBadAttribute(s, getSpecifiedWithUnits());
			}
		}
	}
}
