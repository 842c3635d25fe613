/*
 * Writes a span reference area by pushing its allocation and content transforms, writing the
 * normal flow reference areas it holds, and then popping both transforms. A span-all area is
 * written as it stands. A span-none area in a right-to-left layout first has reverseColumnsforRTL
 * applied, using the region from the area stack, before its enumeration is written. Any other
 * subclass gets only the transform push and pop.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.regions;
using ibex4.utils;
using ibex4.logical;

namespace ibex4.destinations.pdf.writers
{
  internal class SpanReferenceAreaWriter : IDCollector, IPDFWriter
  {
	
    // IPDFWriter implementation
    public void write (WriterAdapter adapter, AreaStack stack, 
				TransformationStack tstack, 
				object obj, bool add_objects, epass_type pass_type)
    {
      SpanReferenceArea sra = (SpanReferenceArea)obj;

      tstack.push(TransformationHelper.makeAllocationTransform(tstack, sra));
      tstack.push(TransformationHelper.makeContentTransform(tstack, sra));

      // handle columnar-ness (or not)
      // iterate normal flow reference areas
      if (sra is SpanReferenceArea_All)
      {
	WriterFactory.writeEnumerable(adapter, stack, tstack, sra, add_objects, pass_type);
      }
      else if (sra is SpanReferenceArea_None)
      {
	SpanReferenceArea_None sra_none = (SpanReferenceArea_None) sra;

	if (sra.getRTL())
		sra_none.reverseColumnsforRTL(adapter.getRC(),
				     stack.getRegion());
	
        WriterFactory.writeEnumerable(adapter, stack, tstack, sra, add_objects, pass_type);
      }

      tstack.pop(); //restore to previous transform
      tstack.pop(); //restore to previous transform

    }
  }
}
