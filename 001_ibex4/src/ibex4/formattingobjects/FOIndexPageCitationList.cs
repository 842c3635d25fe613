using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.properties;
using ibex4.indexing;
using ibex4.regions;
using ibex4.renderer;
using ibex4.interfaces;


namespace ibex4.formattingobjects
{
    /**
     * This is called twice - first time around a rough index is built up. Second time round this branch is not collated, but
     * the tags and reference types are mangled in such a way as to imlement the output style
     * - it is only second time round that the page numbers are known.
     */
    class FOIndexPageCitationList : FOBlock{
        private FOIndexPageCitationListSeparator _list_seprator;
        private FOIndexPageCitationRangeSeparator _range_separator;

        public FOIndexPageCitationList(RenderingContext rc) : base(rc){
        }

        /// <summary>
        /// Returns this subtype, so blocks created through the FOBlock factory keep the
        /// citation-list class.
        /// </summary>
        public override FOBlock createObjectOfSameClass(RenderingContext rc){
            return new FOIndexPageCitationList(rc);
        }

        public override bool getCanContainInlineLevelChildren(){
            // Returns false, so inline-level content is not accepted directly in this block.
            return false;
        }


        /// <summary>
        /// The separators are only stored here; neither is required, and the getters return null
        /// until they are set.
        /// </summary>
        public void setIndexPageCitationListSeparator(FOIndexPageCitationListSeparator separator) {
            _list_seprator = separator;
        }
        public void setIndexPageCitationRangeSeparator(FOIndexPageCitationRangeSeparator separator) {
            _range_separator = separator;
        }
        public FOIndexPageCitationListSeparator getListSeparator() {
            return _list_seprator;
        }
        public FOIndexPageCitationRangeSeparator getRangeSeparator() {
            return _range_separator;
        }
    }
}
