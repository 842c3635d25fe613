/*
 * Shared base for table header and footer parts. They act like a table body, always accept
 * block-level children, and remember which row supplies their markers.
 */
using ibex4.renderer;
namespace ibex4.formattingobjects.tables
{
  abstract class FOTableHeaderOrFooter : FOTableBody, System.ICloneable
  {
    /// <summary>
    /// Null until setLastRowForMarkers is called.
    /// </summary>
    private FOTableRow _last_row_for_markers;
    public FOTableHeaderOrFooter(RenderingContext rc)
      : base(rc)
    {
    }
    public override object Clone()
    {
      FOTableHeaderOrFooter headerOrFooter = (FOTableHeaderOrFooter) base.Clone();
      return headerOrFooter;
    }
    public override bool getCanContainBlockLevelChildren()
    {
      return true;
    }
    public void setLastRowForMarkers(FOTableRow last)
    {
      this._last_row_for_markers = last;
    }
    public FOTableRow getLastRowForMarkers()
    {
      return this._last_row_for_markers;
    }
  }
}
