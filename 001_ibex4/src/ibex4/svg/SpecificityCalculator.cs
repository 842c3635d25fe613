/*
 * Scores a CSS selector as ids × 100, plus classes × 10, plus type names. It counts these over the
 * parts that SvgTree splits the selector into, and an empty selector or one with no parts scores
 * 0.
 */
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.logging;
namespace ibex4.svg
{
	abstract class SpecificityCalculator
	{
		public static int getSpecificity(string selector)
		{
			if (StringHelper.empty(selector))
			{
				return 0;
			}

			//	note the website at http://www.w3.org/TR/2011/REC-CSS2-20110607/cascade.html#specificity
			//  specifies distinct sums for type id, class based selectors.

			var parts = SvgTree.getPartsOfSelector(selector);

			if (parts == null ||(parts.Length==0))
			{
				return 0;
			}

			int id_count = 0;
			int class_count = 0;
			int type_count = 0;

			for (int i = 0; i < parts.Length; i++)
			{
				var part = parts[i];

				// One part can add to all three counts if it has a type name, a class and an id.
				if (!StringHelper.empty(part.type_name))
				{
					type_count++;
				}

				if (!StringHelper.empty(part.class_name))
				{
					class_count++;
				}

				if (!StringHelper.empty(part.id))
				{
					id_count++;
				}
			}

			// Example: parts holding one id and two class names score 100 + 20 + 0 = 120.
			int specificity = id_count * 100 + class_count * 10 + type_count;

			return specificity;
		}

	}
}
