/*
 * Word-break element that takes no width and produces no text. Its width is forced to zero on
 * every recalculation, no text object is created, and its extracted text is empty.
 */
namespace ibex4.formattingobjects.inline{
	using ibex4.collections;
	using System;
	using ibex4.exceptions;
	using ibex4.logical;
	using ibex4.utils;
	using ibex4.regions;
	using ibex4.renderer;
	using ibex4.layout;
	using ibex4.properties;

	class PCDATA_ZeroWidthElement : PCDATA_WordBreak{

		public PCDATA_ZeroWidthElement(RenderingContext rc) : base(rc){
		}

		public override int recalculateWidth(){
			allocation_ipd = 0;
			return allocation_ipd;
		}

		public override bool getShouldCreateTextObject(RenderingContext rc){
			return false;
		}
		public override String extractTextFromChildElements(){
			return "";
		}

	}
}
