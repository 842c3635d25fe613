using ibex4.formattingobjects;
using ibex4.logical;

namespace ibex4.layout {

/// <summary>
/// A vertical-children solution used when splitting regions.
/// </summary>
class RegionSplittingSolution : VerticalChildrenSolution {	
    /// <summary>
    /// Behaves exactly as VerticalChildrenSolution; only the type differs.
    /// </summary>
    public RegionSplittingSolution(ObjectWithAttributes splitee) : base(splitee) {}
}
}
