/*
 * Adapts a SpanReferenceArea to SolutionHelperAdaptor for splitting it. List queries and removals
 * go straight to the wrapped area, and first and remove_first return null when it is empty. Floats
 * are reported as unsplittable. New heads are fresh SpanReferenceArea_All objects that accept only
 * NormalFlowReferenceArea children. The class-specific solution is a
 * SpanReferenceAreaSplittingSolution over the same area.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.regions
{
  internal class SolutionHelperAdaptor_SRA_All : SolutionHelperAdaptor
  {
    /// <summary>
    /// The area is passed to the base and also kept with its own type in _sra, which every override
    /// here reads.
    /// </summary>
    public SolutionHelperAdaptor_SRA_All(SpanReferenceArea block) : base(block) { _sra = block; }

    #region filteredList
    public override bool empty()
    {
      return _sra.empty();
    }
    public override ObjectWithAttributes first()
    {
      if (_sra.empty()) return null;

      return _sra.getNFRA_first();
    }
    public override int getChildElementsSize()
    {
      return _sra.size();
    }
    public override ObjectWithAttributes getChildElementAt(int index)
    {
      return (ObjectWithAttributes)_sra.getAt(index);
    }
    #endregion

    public override ObjectWithAttributes remove_first()
    {
      if ((_sra == null) || (_sra.empty())) return null;

      return _sra.remove_first();
    }

    public override bool getTypeCannotBeSplit(ObjectWithAttributes obj)
    {
      if (obj is FOFloatBase) return true;
      return false;
    }

    public override BlockLevelNode createObjectOfSameClass(RenderingContext rc)
    {
      return new SpanReferenceArea_All(rc);
    }

    public override void 
	addChildElementToHeadElement(BlockLevelNode head, ObjectWithAttributes child)
    {
      // A head that is not a span reference area, or a child that is not a normal flow reference
      // area, is ignored without any error.
      if (!(head is SpanReferenceArea) || !(child is NormalFlowReferenceArea)) return;
      
      SpanReferenceArea sra = (SpanReferenceArea)head;
      sra.push_back((NormalFlowReferenceArea)child);	
    }

    public override Solution getClassSpecificSolution()
    {
      return new SpanReferenceAreaSplittingSolution(_sra);
    }

    private SpanReferenceArea _sra;
  }
}
