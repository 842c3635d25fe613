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

		override public void setSpecified(RenderingContext rc, String value)
		{
			base.setSpecified(rc, value);
		}
	}
}
