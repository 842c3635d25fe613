/*
 * Records a line whose content belongs on a page that was not loaded during layout. It keeps the
 * line, its transform, the logical page number and the inline width so that the line can be placed
 * later. Each instance gets a name "DL" plus a hex number from a shared counter. Setting a line
 * marks that line as deferred.
 */
using ibex4.logical;
using System;
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.interfaces;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf
{
    /// <summary>
    /// Inline Content that needs to be placed onto a page that wasn't loaded when the area tree was laid out
    /// </summary>
    class PDFDeferredLine
    {

        /// <summary>
        /// The logical page number given at construction. There is no setter, so it stays fixed.
        /// </summary>
        int _logical_page_number;
        int _objectNumber;
        string _name;
        /// <summary>
        /// The inline progression dimension passed in at construction, kept so that the line can be
        /// laid out later with the same width.
        /// </summary>
        int _saved_inline_progression_dimension;
		bool _is_last_line_in_para;
        
        FOLine _line;

        Transform _transform;

        public PDFDeferredLine(FOLine line, Transform line_transform, int logicalPageNumber, int inline_progression_dimension)
        {
            _line = line;
            // A null line is accepted. It is just not marked as deferred.
            if (_line != null) _line.setDeferred(true);
            _logical_page_number = logicalPageNumber;

            _saved_inline_progression_dimension = inline_progression_dimension;

            // The counter starts at 100, so the first name is "DL64", then "DL65", and so on.
            _name = "DL" + Convert.ToString(_s_name_key++, 16);

            _transform = line_transform;

            // line_transform must not be null, because its transformed_object is cleared here.
            _transform.transformed_object = null;//we don't need this now
        }

        public int getSavedInlineProgressionDimension()
        {
            return _saved_inline_progression_dimension;
        }

        /// <summary>
        /// Returns 0 whatever the page is.
        /// </summary>
        public int getPhysicalPageNumber()
        {
            return 0;
        }

        public bool getIsLastLineInPara()
        {
            return _is_last_line_in_para;
        }
        public void setIsLastLineInPara(bool is_last)
        {
            _is_last_line_in_para = is_last;
        }

        public int getLogicalPageNumber()
        {
            return _logical_page_number;
        }

        public void setObjectNumber(int n)
        {
            _objectNumber = n;
        }
        public int getObjectNumber()
        {
            return _objectNumber;
        }

        public string getName()
        {
            return _name;
        }

        public FOLine getLine()
        {
            return _line;
        }

        /// <summary>
        /// Drops the line reference. Unlike setLine, it does not change the line's deferred flag.
        /// </summary>
        public void clearLine()
        {
            _line = null;
        }

        public PDFDeferredLine setLine(FOLine line)
        {
            _line = line;
            if (_line != null) _line.setDeferred(true);
            return this;
        }

        public Transform getTransform()
        {
            return _transform;
        }
        public PDFDeferredLine setTransform(Transform transform)
        {
            _transform = transform;

            return this;
        }
 
        // Static vars ------------
        private static long _s_name_key = 100;
        // ------------------------


    }


}
