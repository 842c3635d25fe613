/*
 * Saves chosen layout attributes of one object by name and later writes them back, so a trial
 * layout can be undone. store reads the current value for each recognised name, with before
 * mapping to the top edge and start to the left edge, and returns the cache for chaining. rollback
 * writes each stored value back in store order.
 */
using System;
using ibex4.formattingobjects;
using ibex4.logical;
namespace ibex4.utils
{
/// <summary>
///     Summary description for ValueCache2.
/// </summary>
internal class ValueCache2
{
    private ObjectWithAttributes _source;    
    private ExtendedList<Object> _entries = new ExtendedList<Object>();
    public ValueCache2(ObjectWithAttributes source)
    {
        _source = source;        
    }
    /// <summary>
    /// An unrecognised name still adds an entry, but with no value set, and rollback ignores it; if
    /// a name is stored twice, the later entry is written last.
    /// </summary>
    public ValueCache2 store(String field)
    {
        CacheEntry entry = new CacheEntry();
        entry.field = field;
        if ("allocation_offset_before_edge".Equals(field))
        {
            entry.value = _source.allocation_offset_top_edge;
        }
        if ("allocation_offset_start_edge".Equals(field))
        {
            entry.value = _source.allocation_offset_left_edge;
        }       
        if ("content_offset_before_edge".Equals(field))
        {
            entry.value = _source.content_offset_top_edge;
        }        
        if ("content_offset_start_edge".Equals(field))
        {
            entry.value = _source.content_offset_left_edge;
        }   
        if ("content_inline_progression_dimension".Equals(field))
        {
           entry.value = _source.content_ipd;
        }
        if ("allocation_inline_progression_dimension".Equals(field))
        {
			entry.value = _source.allocation_ipd;
        }		
        if ("parent".Equals(field))
        {
            // The parent is kept in its own entry field, not in value.
            entry.parent = _source.getParent();
        }
        // The flag is stored as 1 or 0, and rollback treats any value other than 1 as false.
        if ("permit_invalid_hierarchy".Equals(field))
        {
			if (_source.getPermitInvalidHierarchy())
			{
				entry.value = 1;
			}
			else
			{
				entry.value = 0;
			}
        }        
        _entries.push_back(entry);
        return this;
    }
    /// <summary>
    /// Entries are not cleared, so a second rollback restores the same saved values.
    /// </summary>
    public void rollback()
    {
        foreach(CacheEntry entry in _entries)
        {
            if ("content_inline_progression_dimension".Equals(entry.field))
            {
                _source.content_ipd = (entry.value);
            }
			if ("allocation_inline_progression_dimension".Equals(entry.field))
			{
				_source.allocation_ipd = entry.value;
			}
			if ("allocation_offset_before_edge".Equals(entry.field))
			{
				_source.allocation_offset_top_edge = entry.value;
			}
			if ("allocation_offset_start_edge".Equals(entry.field))
			{
				_source.allocation_offset_left_edge = entry.value;
			}
			if ("content_offset_before_edge".Equals(entry.field))
			{
				_source.content_offset_top_edge = entry.value;
			}
			if ("content_offset_start_edge".Equals(entry.field))
			{
				_source.content_offset_left_edge = entry.value;
			}						
            if ("parent".Equals(entry.field))
            {
                _source.setParent(entry.parent);
            }
            if ("permit_invalid_hierarchy".Equals(entry.field))
            {
               if (entry.value ==1)
               {
				   _source.setPermitInvalidHierarchy(true);
               }
               else
               {
				   _source.setPermitInvalidHierarchy(false);
               }
            }            
        }
    }
}
}
