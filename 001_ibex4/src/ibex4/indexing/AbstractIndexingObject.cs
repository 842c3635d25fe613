using System;

using ibex4.formattingobjects;
using ibex4.regions;

namespace ibex4.indexing
{
    /*
     * An instance is created at the formatted position of an entry like this in the xml.
     * <formatted-entry location="out.xml:136:2">
     * <page-sequence class="body-stream" reference_number="1">chapter 1. ibex4</page-sequence>
     * <page-number-minus-one>0</page-number-minus-one>
     * <page-number>0</page-number>
     * <x-position>36750</x-position>
     * <y-position>661740</y-position>
     * <key class="body-stream">1ibex4</key>
     * </formatted-entry>
     * 
     */
    abstract class AbstractIndexingObject
    {
        /// <summary>
        /// The fields are public and start unset (null strings, zero numbers) until the code that
        /// creates the object fills them in.
        /// </summary>
        public String index_class;
        public String index_key;
        /// <summary>
        /// The two page sequence fields start at zero until assigned.
        /// </summary>
        public long containing_page_sequence_ono;
        public long containing_page_sequence_header_offset;
    }
}
