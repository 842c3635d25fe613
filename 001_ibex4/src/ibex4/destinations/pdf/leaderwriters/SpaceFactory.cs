using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.leaderwriters {

	///<summary>This is a factory for spaces for a space lead.</summary>
	internal class SpaceFactory : LeaderFactory {

		///<summary>This allows subclasses to specialize what is made as a dot,a dot or a space.</summary>
		public override PCDATA makeDotImpl(RenderingContext rc, float font_size, LogicalPage page) {

			PCDATA temp = new PCDATA(rc, font_size, page);
			return temp;
		}

		/// <summary>
		/// A space is built exactly like a dot. Only this character and getSpacing, both from the
		/// settings, make this a space leader.
		/// </summary>
		public override char getCharacter(RenderingContext rc) {
			return rc.Settings.LeaderSpace;
		}

		public override float getSpacing(RenderingContext rc) {
			return rc.Settings.LeaderSpaceSpacing;
		}

	}

}
