/*
 * A simple page master holds its region templates. Up to four static regions are kept in fixed
 * array slots, body regions in a list, and all regions in a name map used to reject duplicate
 * region names. The master always reports itself as the current simple page master, whatever page
 * is asked for, and advancing the page sequence does nothing.
 */
using ibex4.exceptions;
using ibex4.logical;
using ibex4.masters;
using ibex4.properties;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.utils.helpers;
using ibex4.collections;
using ibex4.logging;
using ibex4.constants;

namespace ibex4.formattingobjects
{
    class FOSimplePageMaster : AbstractPageMaster
    {
        public FOSimplePageMaster(RenderingContext rc, string name) : base(rc, name)
        {
        }

        /// <summary>
        /// An index of -1 marks a body region, appended to the list so that several are allowed; 0
        /// to 3 select a static slot in the layout given below the method. The name check and the
        /// slot check both run before anything is stored, so a rejected region leaves the master
        /// unchanged. An index outside -1 to 3 throws IndexOutOfRangeException from the array.
        /// </summary>
        public void addRegion(int index, RegionTemplateInPageMaster region)
        {
            Property prop = region.@get(Ids.REGION_NAME);
            var key = prop.getString(region);
            if (_regionsByName.ContainsKey(key))
            {
                throw new IbexException(region.getXMLLocation() + " Attempted to add region with name '" + key + "' to simple page master '" + getName() + "' more than once ");
            }
            if (index == -1)
            {
                _body_regions.push_back(region);
            }
            else
            {
                // A filled slot throws even when the new region's name differs, so each static
                // region kind appears at most once.
                if (_static_regions[index] != null)
                {
                    throw new IbexException(region.getXMLLocation() + " Attempted to add two regions of the same type to simple page master '" + getName() + "'");
                }
                _static_regions[index] = region;
            }
            _regionsByName[key] = region;
        }

        internal RegionTemplateInPageMaster[] getStaticRegions()
        {
            // Returns the array itself, not a copy, so a caller's changes affect this master.
            return _static_regions;
        }

        public ExtendedList<object> getBodyRegionTemplates()
        {
            return _body_regions;
        }

        public override string getCurrentSimplePageMasterName(int logicalPageNumberIgnored, bool forcingBlankPage, bool forcingLastPage)
        {
            return getName();
        }

        public override void advancePageSequence()
        {
        }

        public bool getContainsRegion(string region_name) => !ExtendedMap<object, object>.empty(_regionsByName) && _regionsByName.ContainsKey(region_name);

        public override ExtendedList<object> getAllSinglePageMasterNames()
        {
            ExtendedList<object> result = new ExtendedList<object>();
            // Reads the MASTER_NAME property rather than getName(), and the result holds zero or
            // one entry depending on whether that value is empty.
            var master_name = @get(Ids.MASTER_NAME).getSpecifiedWithUnits();
            if (!StringHelper.empty(master_name))
            {
                result.push_back(master_name);
            }
            return result;
        }

        public void getAllRegionNames(ExtendedList<object> names)
        {
            if (_regionsByName == null)
            {
                return;
            }
            foreach (var kvp in _regionsByName)
            {
                // Keys are the strings stored by addRegion, so the cast holds.
                string name = (string)kvp.Key;
                names.push_back(name);
            }
        }

        private ExtendedMap<object, object> _regionsByName = new ExtendedMap<object, object>();

        // [0] 0 before, [1] 1 after, [2] 2 start, [3] 3 end
        private RegionTemplateInPageMaster[] _static_regions = new RegionTemplateInPageMaster[4];
        private ExtendedList<object> _body_regions = new ExtendedList<object>();

        /// <summary>
        /// True only when more than one region was added with index -1.
        /// </summary>
        public bool getHasMutipleBodyRegions() => _body_regions != null && _body_regions.size() > 1;
    }
}
