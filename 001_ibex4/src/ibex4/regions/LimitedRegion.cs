using ibex4.constants;
using ibex4.exceptions;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.regions {
		
/// <summary>
/// A region whose extent is limited.
/// </summary>
class LimitedRegion : FORegion {
	/// <summary>
	/// Every limited region passes 1 as the base constructor's last argument, whatever its name or
	/// type.
	/// </summary>
	public LimitedRegion(RenderingContext rc, string name, eRegionType type)
			: base(rc, name, type, 1) {}

   // by definition
   override public bool getIsLimited() { return true; }
}

/// <summary>
/// A limited region of the type end.
/// </summary>
class RegionEnd : LimitedRegion {
	/// <summary>
	/// Always creates a limited region of type end.
	/// </summary>
	public RegionEnd(RenderingContext rc,
			 LogicalPage page,
			 string name) : base(rc, name, eRegionType.end) {
	}	
    }
}
