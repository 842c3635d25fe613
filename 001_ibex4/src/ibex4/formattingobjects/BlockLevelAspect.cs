/*
 * A block that is also a reference area; its clone factory keeps that class when a block is
 * copied.
 */
using ibex4.renderer;
using ibex4.layout;
using ibex4.interfaces;

namespace ibex4.formattingobjects
{

    internal class BlockLevelAspect : FOBlock, AReferenceArea
    {
	public BlockLevelAspect(RenderingContext rc) : base(rc)
	{
	}
	
	/// <summary>
	/// Splitting and cloning code calls this so that a copy keeps the reference-area type.
	/// </summary>
	public override FOBlock createObjectOfSameClass(RenderingContext rc) {
		return new BlockLevelAspect(rc);
	}
	
	public override string ToString() {
		return "blocklevelaspect";
	}
}

}
