/*
 * Writes a sub-region by pushing its allocation and content transforms, writing each entry of the
 * list from getSRAs under them, and popping both transforms. An object that is not a SubRegion is
 * ignored without touching the transform stack.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.utils;
using ibex4.logical;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf.writers
{
  internal class SubRegionWriter : IDCollector, IPDFWriter
  {
    public void write (WriterAdapter adapter, AreaStack stack, 
					 TransformationStack tstack,
						object obj, bool add_objects, epass_type pass_type)
    {
      if (!(obj is SubRegion)) return;  
      
      SubRegion sra = (SubRegion)obj;

      if (sra == null)	return;

      tstack.push(TransformationHelper.makeAllocationTransform(tstack, sra));
      tstack.push(TransformationHelper.makeContentTransform(tstack, sra));

      WriterFactory.writeGenericList(adapter, stack, tstack, sra.getSRAs(), add_objects, pass_type);

      tstack.pop(); //restore to previous transform
      tstack.pop(); //restore to previous transform
    }
  }
}
