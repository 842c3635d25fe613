/*
 * Pairs a marker with flags for whether it is the first and last.
 */
using ibex4.utils;
using ibex4.formattingobjects;

namespace ibex4.renderer
{
     class MarkerInfo
    {
         public MarkerInfo(FOMarker amarker, bool first, bool last)
         {
             is_first = first;
             is_last = last;
             marker = amarker;
         }

        public bool is_first, is_last;
        public FOMarker marker;

    }
}
