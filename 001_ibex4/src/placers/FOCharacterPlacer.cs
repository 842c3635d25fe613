using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.collections;
using ibex4.dimensions;
using ibex4.logical;
using ibex4.linebreakers;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.constants;
using BidiType = ibex4.formattingobjects.inline.BidiType;
using ibex4.formatters.inline;
using ibex4.content;
using ibex4.area;


namespace ibex4.layout
{
	internal class FOCharacterPlacer : PCDATAPlacer
	{

		public FOCharacterPlacer ()
			: base ()
		{
			behaviour = Behaviours.focharacter;
		}
		
	}
}
