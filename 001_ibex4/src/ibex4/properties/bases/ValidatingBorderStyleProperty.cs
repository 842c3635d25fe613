/*
 * Border-style property that accepts only the listed keywords and exact case-sensitive matches. It
 * also accepts any value containing "(" (treated as an expression) and null. Other values, such as
 * "Solid", are warned about and ignored, so the previous value stays.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class ValidatingBorderStyleProperty : StringProperty
	{

		public ValidatingBorderStyleProperty(RenderingContext rc) : base(rc)
		{
			_type = ePropertyType.strng;
		}

		private static readonly String[] STYLES = { "none", "hidden", "dotted", "dashed", "solid", "double", "groove", "ridge", "inset", "outset", "inherit" };

		override public void setSpecified(RenderingContext rc, String value)
		{
			if (value != null && Array.IndexOf(STYLES, value) < 0 && value.IndexOf("(") < 0)
			{
				ibex4.logging.Logger.getLogger().warning("Cannot set property '" + getName() + "' to value '" + value + "'");
				return;
			}
			base.setSpecified(rc, value);
		}
	}
}
