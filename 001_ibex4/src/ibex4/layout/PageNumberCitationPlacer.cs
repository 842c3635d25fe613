/*
 * Inline placer that adds no logic of its own beyond choosing the behaviour its base placer works
 * with.
 */
using ibex4.formatters;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.collections;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.constants;
using BidiType = ibex4.constants.BidiType;


namespace ibex4.layout
{
	internal class PageNumberCitationPlacer : AbstractInlinePlacer
	{
		/// <summary>
		/// Selects the pagenumbercitation behaviour.
		/// </summary>
		public PageNumberCitationPlacer ()
			: base (Behaviours.pagenumbercitation)
		{
		}
	}
}
