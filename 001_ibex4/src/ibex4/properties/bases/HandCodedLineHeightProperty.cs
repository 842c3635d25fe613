/*
 * Line-height as a Space. "normal" sets the optimum, maximum and minimum from the context's
 * LineHeightNormal setting. A bare number such as "1.5", "-2", "3." or ".5" gets "em" appended
 * before normal parsing.
 */
using System;

using ibex4.constants;
using ibex4.exceptions;
using ibex4.regularex;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class HandCodedLineHeightProperty : compound.Space
	{
		public HandCodedLineHeightProperty(RenderingContext rc, ePercentRefersTo refers) : base(rc, refers)
		{
		}

		override public void setSpecified(RenderingContext rc, String s)
		{
			setSpecifiedInBaseOnly(s);

			if ("normal".Equals(s))
			{
				Property o = getOptimum();
				if (rc != null) {
					o.setSpecified(rc, rc.Settings.LineHeightNormal);
					getMaximum().setSpecified(rc, rc.Settings.LineHeightNormal);
					getMimimum().setSpecified(rc, rc.Settings.LineHeightNormal);
				}
			}
			else
			{
				// Without a context, neither "normal" nor the bare-number rewrite applies, and
				// only the raw string is recorded for "normal".
				if (rc != null)
				{ 
					RegexWrapper r = rc.getRegexWrapperFactory().make ("^(-?\\d+(\\.\\d*)?|\\.\\d+)$");
					if (r.getIsMatch(s)) 
					{
						s = s + "em";
					}                                   
				}
				
				base.setSpecified(rc, s);
			}
		}
	}
}
