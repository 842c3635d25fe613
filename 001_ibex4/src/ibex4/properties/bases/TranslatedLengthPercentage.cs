/*
 * Length-percentage whose subclass supplies a keyword map. A keyword found in the map is replaced
 * by its mapped value before parsing, so "center" might become "50%". A value with no entry, such
 * as "25%", is parsed as given.
 */
using System;

using ibex4.collections;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class TranslatedLengthPercentage : LengthPercentage
	{
		abstract protected ExtendedMap<Object, Object> getMap();

		public TranslatedLengthPercentage(RenderingContext rc) : base(rc)
		{
		}

		override public void setSpecified(RenderingContext rc, String s)
		{
			ExtendedMap<Object, Object> m = getMap();
			String v = m.getString(s);
			if (v != null)
			{
				base.setSpecified(rc, v);
			}
			else
			{
				base.setSpecified(rc, s);
			}
		}
	}
}
