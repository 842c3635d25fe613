/*
 * Orders annotations by descending getMaxY, so larger values come first. The same reference, or a
 * null on either side, compares as equal.
 */
using System.Collections.Generic;

using ibex4.destinations.pdf;

namespace ibex4.utils {
	internal class AnnotationComparer : IComparer<Annotation> {

		public int Compare(Annotation o1, Annotation o2)
		{
			if (o1 == o2 ) {return 0;}

			int returnit = 0;
			Annotation fol1 =  o1;
			Annotation fol2 =  o2;

			if  (fol1 == null  ||   fol2 == null)  {    return returnit;  }

			returnit = fol2.getMaxY() - fol1.getMaxY();  

				return returnit;
		}

	}

}
