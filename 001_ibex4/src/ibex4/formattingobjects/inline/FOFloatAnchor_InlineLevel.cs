/*
 * An inline anchor that marks where a float sits in a line and takes no room there: it is not
 * whitespace, makes no text object, reports zero width and writes nothing to PDF. Its one active
 * job is to hand its float to the nearest reference area on the area stack.
 */
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.compound;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.constants;
using ibex4.collections;

namespace ibex4.formattingobjects.inline {
//an inline anchor for a float-before or a float-after
//this has no size and allocations so has zero height
internal class FOFloatAnchor_InlineLevel : PCDATA_ZeroWidthElement,IFloatAnchor, IPDFWritable, AZeroHeightElement {

	private FOFloatBase _float;
	private bool _isPlaced;

	public FOFloatAnchor_InlineLevel(RenderingContext rc) : base(rc) {
	}

	public FOFloatBase getFloat() {
		return _float;
	}

	public override bool getIsWhitespace() {
		return false;
	}

	public bool getIsPlaced() {
		return _isPlaced;
	}

	public void setIsPlaced(bool placed) {
		_isPlaced = placed;
	}

	public override bool getAllowsText() {
		return false;
	}

	public override bool getShouldCreateTextObject(RenderingContext rc) {
		return false;
	}

	public override bool getCanContainInlineLevelChildren() {
		return true;
	}

	public void setFloat(FOFloatBase flot) {
		_float = flot;
	}

	/// <summary>
	/// Both widths are set to zero whatever node comes before on the line, so the anchor adds no
	/// space to the line.
	/// </summary>
	public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) {
		allocation_ipd = 0;
		content_ipd = 0;
		return;
	}

	/// <summary>
	/// Returns false when the stack has no reference area or no float is set; otherwise it returns
	/// the result of adding the float to that reference area.
	/// </summary>
	public override bool addAssociatedFloatToContainingNRA(AreaStack stack) {
		ObjectWithAttributes nra = stack.getReferenceArea();
		if (nra != null && _float != null) {
			return nra.addFloatToReferenceArea(_float);
		}
		return false;
	}

	public override IPDFWriter getWriter() {
		return NullWriter.getInstance();
	}

}
}
