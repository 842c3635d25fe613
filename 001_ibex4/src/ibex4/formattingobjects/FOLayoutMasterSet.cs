/*
 * Collects the page masters and flow maps of a layout master set. Simple page masters and page
 * sequence masters share one map keyed by name, so a name can belong to only one master of either
 * kind; a duplicate throws IbexException. Flow maps are keyed by their flow-map-name value, and a
 * later flow map with the same name replaces the earlier one. AbstractPageMaster is the common
 * base the layout code queries for the simple page master name to use for each page.
 */
using ibex4.collections;
using ibex4.exceptions;
using ibex4.logical;
using ibex4.renderer;
using ibex4.formattingobjects.flowmaps;
using ibex4.constants;

namespace ibex4.formattingobjects
{
    /// <summary>
    /// Name-keyed map whose values can be either kind of page master, through their common base.
    /// </summary>
    class StringToPageMasterMap : ExtendedMap<string, AbstractPageMaster>
    {
        public StringToPageMasterMap() : base()
        {
        }
    }

    //  the layout master set holds the page masters
    //  a page master is just a grouping/collection of the region layouts 
    //   (eg header, footer, body,...)
    class FOLayoutMasterSet : FormattingObject
    {
        public FOLayoutMasterSet(RenderingContext rc) : base(rc)
        {
        }

        public void addPageMaster(FOSimplePageMaster master)
        {
            // The check runs before insertion, so on a duplicate the first master stays registered
            // and the exception carries the clashing name.
            if (_pageMasters.ContainsKey(master.getName()))
            {
                throw new IbexException("attempted to add two Page Masters with same name [" + master.getName() + "]");
            }
            _pageMasters[master.getName()] = master;
        }

        public void addPageMaster(FOPageSequenceMaster master)
        {
            if (_pageMasters.ContainsKey(master.getName()))
            {
                throw new IbexException("attempted to add two Page Masters with same name [" + master.getName() + "]");
            }
            _pageMasters[master.getName()] = master;
        }

        public void addFlowMap(FOFlowMap flowmap)
        {
            string key = flowmap.@get(Ids.FLOW_MAP_NAME).getString(flowmap);
            // A flow map without a name throws rather than being stored under a null key.
            if (key == null)
            {
                throw new IbexException("fo:flow-map has no flow-map-name");
            }
            // Unlike page masters, no duplicate check is made here, so a repeated flow-map-name
            // silently overwrites the earlier flow map.
            _flowmaps[key] = flowmap;
        }

        public StringToPageMasterMap getPageMasters() => _pageMasters;

        public ibex4.collections.ExtendedMap<object, object> getFlowMaps() => _flowmaps;

        private StringToPageMasterMap _pageMasters = new StringToPageMasterMap();

        private ibex4.collections.ExtendedMap<object, object> _flowmaps = new ibex4.collections.ExtendedMap<object, object>();
    }

    //  A page master is just a grouping/collection of the region layouts (eg header, footer, body)
    //  It is an abstract class is extended with two concrete classes:
    //          FOSimplePageMaster
    //          FOPageSequenceMaster
    abstract class AbstractPageMaster : FormattingObject
    {
        public AbstractPageMaster(RenderingContext rc, string name) : base(rc)
        {
            _name = name;
        }

        public string getName() => _name;

        public void setName(string s) => _name = s;

        /// <summary>
        /// Returns the simple page master name for a given logical page number and for forced blank
        /// or last pages; FOSimplePageMaster ignores all three arguments and returns its own name.
        /// </summary>
        public abstract string getCurrentSimplePageMasterName(int logicalPageNumber, bool forcingBlankPage, bool forcingLastPage);

        public abstract void advancePageSequence();

        /// <summary>
        /// The default does nothing; the base gives no reset behaviour of its own.
        /// </summary>
        public virtual void reset()
        {
        }

        public abstract ExtendedList<object> getAllSinglePageMasterNames();

        private string _name;
    }
}
