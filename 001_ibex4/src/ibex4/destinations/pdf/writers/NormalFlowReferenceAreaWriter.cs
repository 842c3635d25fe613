/*
 * Writes a normal flow reference area to the PDF output. write pushes the area's allocation and
 * content transforms, writes its child blocks, and then writes the floats that descend from this
 * reference area. If the rendering context reports change bars anywhere in the document, it draws
 * them before popping both transforms. A visitor collects the change bars, every bar is sized
 * against the area, and only the bars marked for rendering are drawn. Each is drawn as a
 * background rectangle to the left or right of the area.
 */
using System;
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils;
using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.visitors;

namespace ibex4.destinations.pdf.writers
{
  internal class NormalFlowReferenceAreaWriter : IDCollector, IPDFWriter
  {

    public void write (WriterAdapter adapter, AreaStack stack, 
					 TransformationStack tstack,
						object obj, bool add_objects, epass_type pass_type)
    {
      NormalFlowReferenceArea nfra = (NormalFlowReferenceArea)obj;

      // The allocation transform is pushed first and the content transform second; the two pops at
      // the end undo them in reverse order, so every path through write must keep pushes and pops
      // balanced.
      tstack.push(TransformationHelper.makeAllocationTransform(tstack, nfra));
      tstack.push(TransformationHelper.makeContentTransform(tstack, nfra));

      // each normal flow reference area has one or 
      //   more blocks in its enumeration 
      
      // iterate its contents
      WriterFactory.writeEnumerable(adapter, stack, tstack, nfra, add_objects, pass_type);
      // and its floats
      WriterFactory.writeGenericList(adapter, stack, tstack, 
					  nfra.getFloatsDescendantFromThisRefArea(),
					  add_objects, pass_type);

      RenderingContext rc = adapter.getRC();

      if (rc != null) {
	// Change bars are drawn while both transforms are still on the stack, so bar positions are
	// measured against this area's content rectangle.
	if (rc.getChangeBarsUsedInThisDocument())
	  renderChangeBars(adapter, stack, tstack, nfra, add_objects);
      }

      tstack.pop(); //restore to previous transform
      tstack.pop(); //restore to previous transform
    }
    #region change bars

    private void renderChangeBars(WriterAdapter adapter, AreaStack stack,
				  TransformationStack tstack,
				      NormalFlowReferenceArea nfra, 
				      bool add_objects)
    {
      RenderingContext rc = adapter.getRC();
      if (rc == null)	return;
      
      // The change bar block lists live on the shared rendering context. They are cleared before
      // collecting and again afterwards, so nothing carries over to the next area.
      rc.clearChangeBarBlockLists();

      ExtendedList<Object> change_bars = new ExtendedList<Object>();

      SetBlocksForChangeBarVisitor scbbv =
					      new SetBlocksForChangeBarVisitor(rc, change_bars);
      nfra.accept(scbbv);

      if (!change_bars.empty())
      {
	// All bars are sized against this area in a first pass; only then does the second pass draw
	// the ones whose getShouldBeRendered is true.
	foreach(ChangeBar bar in change_bars)
        {
	  bar.updateDimensions(nfra);
	}
	foreach(ChangeBar bar in change_bars)
        {
	  if (bar.getShouldBeRendered())
	      renderChangeBar(adapter, stack, tstack, nfra, bar, add_objects);
	}
      }
      rc.clearChangeBarBlockLists();
    }

    private void renderChangeBar(WriterAdapter adapter, AreaStack stack,
				 TransformationStack tstack,
				 	  NormalFlowReferenceArea nfra, 
					  ChangeBar bar, bool add_objects)
    {
      int bar_width = bar.get_change_bar_width_property.getMps(bar);

      // A zero width returns before any colour is made or any transform is pushed.
      if (bar_width == 0)
		// should not be rendered
        return;

      String bar_color = bar.get_change_bar_color_property.getSpecifiedWithUnits();
      bar.background_color = ColorFactory.make(bar_color);

      int bar_offset = bar.get_change_bar_offset_property.getMps(bar);

      /* change bars have no intrinsic size 
	 as the writer adapter does not need this, we set it here
       */
      bar.allocation_ipd = bar.content_ipd = bar_width;

      string pos = bar.get_change_bar_position_property.getSpecifiedWithUnits();

      string epos = "left";
      // start and end follow the writing mode, where anything other than lr-tb counts as
      // right-to-left. inside and outside follow page parity, with se true on even logical pages;
      // for example, inside on page 4 puts the bar on the right. A position value not handled
      // below leaves epos at left.
      bool ltr = true;
      bool se = !adapter.getRC().getLogicalPageNumberIsOdd();

      string WM = bar.get_inline_progression_direction_property
		      .getSpecifiedWithUnits();
      if (!WM.Equals("lr-tb"))
	ltr = false;

      if (pos.Equals("left"))
        epos = "left";
      else if (pos.Equals("right"))
        epos = "right";
      else if (pos.Equals("start"))
      {
	if (ltr)
	  epos = "left";
	else
	  epos = "right";
      }
      else if (pos.Equals("end"))
      {
	if (ltr)
	  epos = "right";
	else
	  epos = "left";
      }
      else if (pos.Equals("inside"))
      {
	if (se)
	  epos = "right";
	else
	  epos = "left";
      }
      else if (pos.Equals("outside"))
      {
	if (se)
	  epos = "left";
	else
	  epos = "right";
      }
	
      // The bar is centred on a line bar_offset beyond the area's edge. Example: an area width of
      // 400000, an offset of 6000 and a width of 2000 give a right bar at 400000 + 6000 - 1000 =
      // 405000, or a left bar at -6000 - 1000 = -7000.
      if ("right".Equals(epos))
        bar.allocation_offset_left_edge = nfra.allocation_ipd + bar_offset - bar_width / 2;
      else // left
	bar.allocation_offset_left_edge = - bar_offset - bar_width / 2;

      string bar_stype = bar.get_change_bar_style_property.getSpecifiedWithUnits();

      bar_stype = "solid";

      // not yet gbt_width related..
      bar.transform_basis = 
	      transformation_basis.containing_reference_area_including_normals;
      tstack.push(TransformationHelper.makeAllocationTransform(tstack, bar));

      // could also use .write, but would need to pickup knockouts,
      //   and we need guaranteed no submitting of the background non-span
      //   non area (i.e. no : expand it to gbt-width ).

      adapter.writeBackground(stack, tstack, bar, true, add_objects);

      tstack.pop(); // pushed allocate_transform
    }

    #endregion
  }
}
