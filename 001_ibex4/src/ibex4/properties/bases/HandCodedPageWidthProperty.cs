/*
 * Page width: "auto" is replaced by the context's PageWidth setting before parsing. With no
 * context, "auto" is passed to the base unchanged.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.collections;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class HandCodedPageWidthProperty : Length
	{
		public HandCodedPageWidthProperty(RenderingContext rc) : base(rc)
		{ }

		override public void setSpecified(RenderingContext rc, String s)
		{
			if ("auto".Equals(s))
			{
				if (rc != null) {
					s = rc.Settings.PageWidth;
				}
			} 

			base.setSpecified(rc, s);
		}
	}
}
