/*
 * Inline marker for the end of an index range: zero width, no character data, never empty or
 * whitespace, and written by the IndexRangeEndWriter singleton.
 */
namespace ibex4.formattingobjects{
	using ibex4.formattingobjects.inline;
	using ibex4.renderer;

	class FOIndexRangeEnd_InlineLevel : PCDATA_ZeroWidthElement{
		public FOIndexRangeEnd_InlineLevel(RenderingContext rc) : base(rc){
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

		public override ibex4.interfaces.IPDFWriter getWriter(){
			return ibex4.destinations.pdf.writers.IndexRangeEndWriter.instance();
		}
	}
}
