using ibex4.constants;
using ibex4.formattingobjects;

namespace ibex4.renderer {
    // An occurrence is a logical grouping of marker 
    // objects.  Basically, this is all the markers that are
    // 'equal'.
    internal class Occurrence {
        /// <summary>
        /// Plain public fields with no checks: page_number is 0 and references are null until
        /// assigned.
        /// </summary>
        public string class_name;
        public ePart part; //ATTR_PART
        public int page_number;
        public FOMarker marker;
    }
}
