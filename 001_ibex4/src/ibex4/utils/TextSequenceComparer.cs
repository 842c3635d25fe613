/*
 * Orders objects by ascending sub-priority, so sub-priorities 3 and 5 give −2. The same reference,
 * or any object that does not implement IHasSubPriority, compares as equal.
 */
using System.Collections.Generic;

using ibex4.interfaces;

namespace ibex4.utils {
	internal class TextSequenceComparer : IComparer<object> {

		public int Compare(object o1, object o2)
		{
			if (o1 == o2 ) {return 0;}
			int returnit = 0;
			IHasSubPriority fol1 =  o1 as IHasSubPriority;
			IHasSubPriority fol2 =  o2 as IHasSubPriority;

			if  (fol1 == null  ||   fol2 == null)  {    return returnit;  }
   
			int fol1_subprio = fol1.getSubPriority();
    		int fol2_subprio = fol2.getSubPriority();
			returnit = (fol1_subprio - fol2_subprio);  
			return returnit;
		}

	}

}
