/*
 * Walks a header list and yields only its page-sequence and page-sequence-wrapper entries, in list
 * order. Each read skips other types, stores the match for getHeader and moves past it.
 */
using ibex4.formattingobjects;

namespace ibex4.intermediateformat
{
    class PageSequenceOrPageSequenceWrapperIterator
    {
        ExtendedList<object> _headers;
        int _index;
        IntermediateFormatHeader _header;

        public PageSequenceOrPageSequenceWrapperIterator(ExtendedList<object> headers)
        {
            _index = 0;
            _headers = headers;
        }

        public bool read()
        {
            // A null list yields nothing.
            if (_headers == null)
            {
                return false;
            }
            while (_index < _headers.size())
            {
                IntermediateFormatHeader header = (IntermediateFormatHeader)
                _headers[_index];
                // Every entry is cast to IntermediateFormatHeader, so the list must hold only
                // headers.
                if (header.type == header_type.page_sequence_wrapper || 
                    header.type == header_type.page_sequence)
                {
                    break;
                }
                _index++;
            }
            // Example: for [layout-master-set, ps1, wrapper], reads return ps1, then wrapper, then
            // false.
            if (_index < _headers.size())
            {
                _header = (IntermediateFormatHeader)_headers[_index];
                _index++;
                return true;
            }
            else return false;
        }

        /// <summary>
        /// After read returns false, this still holds the last header found.
        /// </summary>
        public IntermediateFormatHeader getHeader()
        {
            return _header;
        }

    }
}
