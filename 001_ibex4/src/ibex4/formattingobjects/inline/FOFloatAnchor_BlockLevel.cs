/*
 * A block that stands for a float-before or float-after in the tree and holds only a link to that
 * float and a placed flag; it takes no text and no inline or block children, so it has nothing of
 * its own to lay out.
 */
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.formattingobjects.inline;

namespace ibex4.formattingobjects.inline {
//a block level anchor for a float-before or a float-after
internal class FOFloatAnchor_BlockLevel : FOBlock, IFloatAnchor {

	private FOFloatBase _float;
	private bool _isPlaced;

	public FOFloatAnchor_BlockLevel(RenderingContext rc) : base(rc) {
	}

/// <summary>
/// Returns this subclass, so a copy made through the FOBlock factory is still an anchor.
/// </summary>
public override FOBlock createObjectOfSameClass(RenderingContext rc) {
	return new FOFloatAnchor_BlockLevel(rc);
}

public bool getIsPlaced() {
	return _isPlaced;
}

public void setIsPlaced(bool placed) {
	_isPlaced = placed;
}

	public void setFloat(FOFloatBase flot) {
		_float = flot;
	}

	public FOFloatBase getFloat() {
		return _float;
	}

public override bool getAllowsText() {
	return false;
}

	public override bool getCanContainInlineLevelChildren() {
		return false;
	}

	public override bool getCanContainBlockLevelChildren() {
		return false;
	}
}
}
