using System; 

using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.indexing;
using ibex4.layout;
using ibex4.properties;
using ibex4.renderer;
using ibex4.regions;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.xml;
using ibex4.interfaces;


namespace ibex4.formattingobjects
{
    /**
     * acts as the container for index page suffixes and prefixes
     * 
     * How it works (probably):
     * 
     * (a) An fo:index-key-reference is the unit of indexing.
     * (b) These fo:index-key-reference units are fed to the
     * 		fo:index-page-list which then sorts and merges them
     * 		and spits the list back out into the pagination layout
     * 		machine.
     * (c) fo:index-page-prefix and suffix are FO's inside here.
     * 		they can contain text.
     * (d) the physical pages are known AFTER the area tree has been created.
     * 		so these are generated during the page maker stage.
     */
    class FOIndexKeyReference : BlockLevelNode{
        private FOIndexPageNumberSuffix _suffix;
        private FOIndexPageNumberPrefix _prefix;

        public FOIndexKeyReference(RenderingContext rc) : base(rc) {
        }


        public void setPrefix(FOIndexPageNumberPrefix child){
            if (child != null){
                // The part is reparented to this reference before it is stored; a null argument
                // just clears the slot.
                child.setParent(this);
            }
            _prefix = child;
        }

        public void setSuffix(FOIndexPageNumberSuffix child){
            if (child != null){
                child.setParent(this);
            }
            _suffix = child;
        }


        public override object getHorizontalChildrenWhichWouldNeedToSplitForThisToSplit () {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void performPostLayoutExpansionAndAlignment (RenderingContext rc) {
            throw new Exception("The method or operation is not implemented.");
        }

        public override bool empty() {
            // Counts as empty unless both a prefix and a suffix are set; one alone is not enough.
            return (_prefix == null || _suffix == null);
        }
        public FOIndexPageNumberSuffix getSuffix() {
            return _suffix;
        }
        public FOIndexPageNumberPrefix getPrefix() {
            return _prefix;
        }


        public override BlockLevelNode splitImpl(RenderingContext rc, 
            AreaStack stack, FORegion region, 
            ibex4.layout.Solution best, ExtendedList<Object> regionUnpositionedBlocks, int current_column_number) {
            // This node never produces a split-off remainder, so splitting always yields null.
            return null;
        }



        public override Object Clone() {
            FOIndexKeyReference aClone = (FOIndexKeyReference)base.Clone();
            // Prefix and suffix are deep-cloned and set through the setters, so the copies are
            // parented to the new reference rather than to this one.
            if (_prefix != null) {
                aClone.setPrefix((FOIndexPageNumberPrefix)_prefix.Clone());
            }
            if (_suffix != null) {
                aClone.setSuffix((FOIndexPageNumberSuffix)_suffix.Clone());
            }
            return aClone;
        }
    }
}
