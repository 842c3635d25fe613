using ibex4.collections;
using ibex4.renderer;
using ibex4.logical;

namespace ibex4.formattingobjects
{

/// <summary>
/// Attribute-bearing object built only from a rendering context.
/// </summary>
internal class FOColorProfile : ObjectWithAttributes
{
	
	public FOColorProfile(RenderingContext rc) : base(rc){}
	
}

}
