/*
 * Stops a ListCounter at the first FOFootnoteBody: break_out reports true and include_in_total
 * false for a footnote body, and the reverse for anything else.
 */
using System;
using ibex4.collections;
using ibex4.formattingobjects;

namespace ibex4.regions
{
  internal class CountLeadingElementsWhichAreNotFootnotes : ListCounter
  {
    public override bool break_out (Object test)
    {
      if (test is FOFootnoteBody)
        return true;
      
      return false;
    }
    
    public override bool include_in_total (Object test)
    {
      if (test is FOFootnoteBody)
        return false;
      
      return true;
    }
  }
}
