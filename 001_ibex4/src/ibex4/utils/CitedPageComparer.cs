/*
 * Orders CitedPage objects ascending by physical page number before ranges are built; pages 3 and
 * 7 give -4. The same reference, or any non-CitedPage argument, compares as equal.
 */
using System;
using System.Collections.Generic;
using ibex4.indexing;
using ibex4.collections;

namespace ibex4.utils
{
    class CitedPageComparer : IComparer<Object>
    {
        public int Compare(Object o1, Object o2)
        {
            if (o1 == o2)
            {
                return 0;
            }
            int nSortOrder = 0;
            CitedPage r1 = o1 as CitedPage;
            CitedPage r2 = o2 as CitedPage;
            if (r1 == null || r2 == null)
            {
                return nSortOrder;
            }

            return r1.page_number_physical - r2.page_number_physical;
        }
    }
}
