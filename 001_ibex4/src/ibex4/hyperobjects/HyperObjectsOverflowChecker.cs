/*
 * Groups the blocks of each span in a region's main reference area by their overflow-normalize-ref
 * value, and logs each group's region details and per-column depths. A block joins a group only
 * when its warn-on-overflow value is "true" and its normalize-ref is non-empty. If the group's
 * first block has a positive height, it also logs how far the group overflowed. That amount is
 * taken from a matching block in overflow_blocks if there is one, and otherwise from the summed
 * depth minus the height. Each group key is logged at most once per checker instance.
 */
using System;
using System.Collections.Generic;

using ibex4.utils.helpers;
using ibex4.formattingobjects;
using ibex4.regions;
using ibex4.logical;
using ibex4.renderer;
using ibex4.logging;
using ibex4.collections;
using ibex4.properties;

namespace ibex4.hyperobjects
{
	/// <summary>
	/// Checks all block level elements for overflow and possible logs overflow information to the log system.
	/// </summary>
	class HyperObjectsOverflowChecker
	{

		/// <summary>
		/// Lives for the whole checker, so a normalize-ref key reported for one span or region is
		/// skipped in every later checkSRA call on this instance.
		/// </summary>
		ExtendedList<Object> _ids_already_reported = new ExtendedList<Object>();

		/// <summary>
		/// True only when warn-on-overflow is "true", a height is specified and a normalize-ref
		/// property is present; all three are needed before the height comparison runs.
		/// </summary>
		bool logOverflowOnThisBlock(BlockLevelNode block)
		{
			string warn = block.getSpecified(FONames.PROPERTY_IBEX_WARN_ON_OVERFLOW);

			if ("true".Equals(warn))
			{
				bool height_set_on_block = block.GetHasProperty(FONames.PROPERTY_HEIGHT);
			    if (height_set_on_block)
			    {
			    	bool range_not_zero = block.GetHasProperty(FONames.PROPERTY_IBEX_OVERFLOW_NORMALIZE_REF);
			        if (range_not_zero)
			        {
			            return true;
			        }
			    }
			}
			return false;
		}

		/// <summary>
		/// Divides millipoints by 1000 to get points, then scales to centimetres rounded to two
		/// places; for example 72000 gives 72 points and 2.54.
		/// </summary>
		double roundedCmFromMps(int mps)
		{
			double cm = (double)mps;
			cm /= 1000;
			cm *= 0.035277776420116425;
			return System.Math.Round(cm, 2);
		}

		/// <summary>
		/// Same scaling as roundedCmFromMps, but the input is already in points.
		/// </summary>
		double roundedCmFromPts(float pts)
		{
			double cm = (double)pts;
			cm *= 0.035277776420116425;
			return System.Math.Round(cm, 2);
		}


		/// <summary>
		/// Falls back to "unknown" for a missing id; region and page-master lines are written only
		/// when those objects exist.
		/// </summary>
		private void logRegionHeight(FORegion region, BlockLevelNode block)
		{
			string block_id = block.id();

			if (block_id == null)
				block_id = "unknown";

			var logger = Logger.getLogger();

			logger.info("ibex-warn-on-overflow: formatting object id=\"" + block_id + "\"");

			if (region != null)
			{
				// Integer division truncates, so 123456 logs as 123pts while the centimetre figure
				// keeps the fraction.
				logger.info("ibex-warn-on-overflow: containing region column height=" +
					(region.allocation_block_progression_dimension/1000).ToString() + "pts(" +   roundedCmFromMps(region.allocation_block_progression_dimension) + "cm)");
				logger.info("ibex-warn-on-overflow: name of containing region=\"" + region.getName() + "\"");

				ObjectWithAttributes containingPage = region.getContainingPageSequence();
				if (containingPage != null)
				{
					logger.info("ibex-warn-on-overflow: name of containing page master=\"" +
						containingPage.get(FONames.PROPERTY_MASTER_NAME).getString(containingPage) + "\"");
				}
			}
		}

        public void checkOverflowAndLog(RenderingContext rc,FORegion region, ExtendedList<object> overflow_blocks )
    	{
       	    ExtendedList<object> already_reported = 
       	    	new ExtendedList<object>();
       	    	// Returns quietly when the region has no main reference area or it holds no spans.
       	    	MainReferenceArea main = region.getMainReferenceArea();
			if (main == null)
				return;

			if (main.empty())
			    return;

			// Each span is checked on its own, so columns are numbered and grouped within one span
			// only.
			foreach (SpanReferenceArea sra in main)
			{
                checkSRA(rc,region, sra, overflow_blocks);
			}

		}

        private void checkSRA(RenderingContext rc,
			FORegion region,

			SpanReferenceArea sra, 
			ExtendedList<object> overflow_blocks)
		{
            if (sra.empty())
                return;
            
            ExtendedMap<object,object> blocks_map = 
            	new ExtendedMap<object, object>();

               // Maps block id to its depth; later looked up by group key, so it applies when an
               // overflowing block's id equals the normalize-ref value.
               ExtendedMap<object, object> overflow_blocks_map = 
            	new ExtendedMap<object, object>();
            	
            if (!ExtendedList<object>.empty(overflow_blocks))
            {
            	foreach(BlockLevelNode overblock in overflow_blocks)
            	{
            		if (overblock.GetHasProperty(FONames
	                   .PROPERTY_IBEX_OVERFLOW_NORMALIZE_REF))
                    {
                        string over_id = overblock.id();
                        if (!StringHelper.empty(over_id))
                        overflow_blocks_map[over_id] = 
                           overblock.allocation_block_progression_dimension;
                    }           		
            	}
            }

            // Columns are numbered from 1 in the order the normal flow reference areas appear in
            // the span.
            int column_number = 1;
            foreach (NormalFlowReferenceArea nfra in sra)
            {

                foreach (BlockLevelNode block in nfra)
                {
                    string warn = 
                        block.@get(FONames.PROPERTY_IBEX_WARN_ON_OVERFLOW).
                        getSpecifiedWithUnits();
                    if (!block.GetHasProperty(FONames.PROPERTY_IBEX_OVERFLOW_NORMALIZE_REF))
                        continue;
                    string overflow_key = 
                    	block.@get(FONames.
							PROPERTY_IBEX_OVERFLOW_NORMALIZE_REF).
								getSpecifiedWithUnits();

                    if (StringHelper.empty(overflow_key))
                        continue;

                    if (!"true".Equals(warn))
                        continue;


                    // A null result starts a new list stored under this key, so blocks sharing a
                    // key collect across columns.
                    ExtendedList<object> al = 
                        (ExtendedList<object>) blocks_map[overflow_key];

                    if (al == null)
                    {
                        al = new ExtendedList<object>();
                        blocks_map[overflow_key] = al;
                    }

                    BlockInColumn bc = new BlockInColumn();
                    bc.block = block;
                    bc.column_number = column_number;
                    bc.depth = block.allocation_block_progression_dimension;

                    al.push_back(bc);

                }
                column_number++;
            }

            foreach (System.Collections.Generic.KeyValuePair<object, object> kvp in blocks_map)
            {

                string id = (string)kvp.Key;

                // The key is recorded before logging, so a group is reported once even if later
                // spans hold the same key.
                if (_ids_already_reported.contains(id))
                    continue;
                _ids_already_reported.push_back(id);

                ExtendedList<object> in_col = (ExtendedList<object>)kvp.Value;

                int to_next_progression_dimension_remainder = 0;
	
	            // Stays 0 when no overflow block carries this id, which sends the check to the
	            // height comparison below.
	            if (overflow_blocks_map.ContainsKey(id))
                to_next_progression_dimension_remainder = 
                	(int)overflow_blocks_map[id];

                bool first = true;
                BlockLevelNode first_node = null;

                int total = 0;

                // Only the first entry triggers the region log; every entry adds its depth to
                // total and logs its own column line.
                foreach (BlockInColumn bk in in_col)
                {
                    if (first)
                    {
                        logRegionHeight(region, bk.block);
                        first_node = bk.block;
                        first = false;

                    }

                    double cm = roundedCmFromMps(bk.depth);
                    total += bk.depth;
         
					Logger.getLogger().
					info("ibex-warn-on-overflow: depth in column " + 
					bk.column_number.ToString() + " (excluding overflow) " + cm.ToString() + "cm");


                }

				if (first_node != null)
				{
					if (logOverflowOnThisBlock(first_node))
					{
					   // Uses the maximum height, falling back to the optimum when the maximum is
					   // auto; if both are auto nothing more is logged.
					   Property prop = first_node.@get(FONames.
                            PROPERTY_HEIGHT).
                                        @get(FONames.EIA_BLOCK_PROGRESSION_DIMENSION_MAXIMUM);
					    if (prop.getIsAuto(first_node))
					    {
					     	prop = first_node.@get(FONames.
                            PROPERTY_HEIGHT).
                                        @get(FONames.EIA_BLOCK_PROGRESSION_DIMENSION_OPTIMUM);
					    } 
					    
					    if (!prop.getIsAuto(first_node))
					    {
					     	int ignore_this_value = prop.getMps(first_node);
					     	if (ignore_this_value > 0)
					     	{
						        // A positive remainder from an overflowing block wins over the
						        // height comparison.
						        if (to_next_progression_dimension_remainder > 0)
						        {
						            float pts = to_next_progression_dimension_remainder;
						            pts /= 1000;
						            Logger.getLogger().
						            info("ibex-warn-on-overflow: block has overflowed onto next page").
						            info("ibex-warn-on-overflow: block has overflowed by " + 
						                    pts.ToString() + "pts(" + roundedCmFromPts(pts).ToString() + "cm)");
						        }
						        else
						        {
						            // Example: total 300000 against a height of 250000 logs 50pts
						            // and 1.76cm; a total at or below the height logs nothing.
						            if (ignore_this_value > 0 && ((total - ignore_this_value)  > 0))
						            {
						                float pts = total - ignore_this_value;
						                pts /= 1000;
						
						                Logger.getLogger().
						                info("ibex-warn-on-overflow: block has overflowed specified height ").
						                info("ibex-warn-on-overflow: block has overflowed by " + 
						                    pts.ToString() + "pts(" + roundedCmFromPts(pts).ToString() + "cm)");
						    

						            }
					            }
					     	}
					    }
					}

				}
            }

		}

		/// <summary>
		/// Unlike logOverflowOnThisBlock, this checks only the warn-on-overflow value, not height
		/// or normalize-ref.
		/// </summary>
		public static bool logRegionHeightForThisBlock(BlockLevelNode block)
        {
            string warn = block.getSpecified(FONames.PROPERTY_IBEX_WARN_ON_OVERFLOW);

            if ("true".Equals(warn))
            {
                return true;
            }

            return false;
        }

	}
}
