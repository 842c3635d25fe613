/*
 * Shifts a container's in-flow child blocks along the block-progression axis for after or center
 * alignment. Both alignCollection overloads keep only the items accepted by
 * selectorExcludingAbsolultelyPositionBlockContainers. They measure the gap between the last kept
 * block's far edge and the container's content_block_progression_dimension. They then add that
 * gap, halved for center, to each kept block's allocation_offset_top_edge. The enumerator overload
 * also subtracts the last block's space_after, while the list overload does not. Any other align
 * value leaves positions unchanged.
 */
using System;
using ibex4.collections;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.utils
{
    /** For cutting and pasting alignment behavior
     */
    abstract class Aligner
    {
    /*not exactly the same for both methods since one takes a collection and other takes an iterator*/
        
        protected void alignCollection(ObjectWithAttributes container, string align, System.Collections.IEnumerator enumerator)
        {
            // A null enumerator is treated as a container with no children.
            if (enumerator == null)
            {
                return;
            }
    
            
            ExtendedList<object> list = new ExtendedList<object>();

            ListSelector filter = Selectors.selectorExcludingAbsolultelyPositionBlockContainers;

            while (enumerator.MoveNext())
            {
                object block = enumerator.Current;
           
                if (filter.include_in_subset(block))
                {
                    list.push_back(block);
                }
            }
     
            if (list == null || list.empty()){
                return;
            }
    
            // Example for center: a content dimension of 10000 and a last block at top 2000 with
            // height 3000 give a gap of 5000. A space_after of 1000 leaves 4000, which halves to
            // 2000, so every kept block moves down 2000. Integer division truncates, so an odd gap
            // of 5 becomes 2.
            if ("after".Equals(align) || "center".Equals(align))
            {
                int after_start = container.content_block_progression_dimension;
                ObjectWithAttributes last = (ObjectWithAttributes)list.last_untyped();
                int last_end = last.allocation_offset_top_edge + last.allocation_block_progression_dimension;
                
                /*this offset takes into account the space_after of the last block*/
                int after_offset = after_start - last_end;
                after_offset -= last.space_after;
                if ("center".Equals(align))
                {
                    after_offset /= 2;
                }
                
                // A zero or negative gap, where the content already fills or overflows the
                // container, moves nothing, so blocks are never shifted up.
                if (after_offset > 0)
                {
                    /*now apply the offset to all the blocks we have */
                    foreach (ObjectWithAttributes block in list)
                    {
                        block.allocation_offset_top_edge += after_offset;
                   }
                }
            }
    
        }
        
        protected void alignCollection(ObjectWithAttributes container, string align, ExtendedList<object> blocks)
        {
            if (ExtendedList<object>.empty(blocks))
            {         
                return;
            }
            
    
            // The gap is measured from the last element of the filtered list, not of blocks. If
            // filtering leaves nothing, the method returns without change.
            ExtendedList<object> processed = blocks.subset(Selectors.selectorExcludingAbsolultelyPositionBlockContainers);
            if (processed == null || processed.empty()){
                return;
            }
    
            if ("after".Equals(align)
                 || "center".Equals(align)) 
           {
                int after_start = container.content_block_progression_dimension;
                // The cast requires each kept item to be an ObjectWithAttributes, and the foreach
                // below casts every one the same way.
                ObjectWithAttributes last = (ObjectWithAttributes)processed.last_untyped();
                int last_end = last.allocation_offset_top_edge + last.allocation_block_progression_dimension;
                
                int after_offset = after_start - last_end;
                if ("center".Equals(align))
                {
                    after_offset /= 2;
                }
                
                if (after_offset > 0)
                {
                    /*now apply the offset to all the blocks we have */
                    foreach (ObjectWithAttributes block in processed)
                    {
                        block.allocation_offset_top_edge += after_offset;
                   }
                }
            }
        }
        
    }
}
