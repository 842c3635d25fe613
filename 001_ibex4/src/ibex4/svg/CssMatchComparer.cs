/*
 * Sorts CssMatch objects so that the match with the higher selector specificity comes first.
 */
using System.Collections.Generic;
using ibex4.destinations.pdf.primitives;

namespace ibex4.svg
{
	class CssMatchComparer : IComparer<object>
	{
		public int Compare(object o1, object o2)
		{
			CssMatch cmp1 = (CssMatch)o1;
			CssMatch cmp2 = (CssMatch)o2;

			if (o1 == o2)
			{
				return 0;
			}

			int spec1 = SpecificityCalculator.getSpecificity(cmp1.selector);
			int spec2 = SpecificityCalculator.getSpecificity(cmp2.selector);

			// The reversed subtraction gives descending order: specificities 110 and 1 return
			// -109, so the match scoring 110 sorts first.
			int result = spec2 - spec1;
			return result;
		}

	}
}
