/*
 * Inline marker for the start of an index range: a zero-width element that holds no character data
 * and reports itself as neither empty nor whitespace. It routes PDF writing to the
 * IndexRangeBeginWriter singleton.
 */
namespace ibex4.formattingobjects{
	using ibex4.renderer;
	using ibex4.collections;
	using ibex4.utils;
	using ibex4.formattingobjects.inline;
	using ibex4.logical;
	using ibex4.regions;
	using ibex4.interfaces;
	using ibex4.destinations.pdf.writers;

	class FOIndexRangeBegin_InlineLevel : PCDATA_ZeroWidthElement{
		public FOIndexRangeBegin_InlineLevel(RenderingContext rc) : base(rc){
		}
		public override bool getCanContainCharacterData(){
			return false;
		}
		public override bool empty(){
			return false;
		}
		public override bool getIsWhitespace(){
			return false;
		}
		public override IPDFWriter getWriter(){
			return IndexRangeBeginWriter.instance();
		}
	}
}
