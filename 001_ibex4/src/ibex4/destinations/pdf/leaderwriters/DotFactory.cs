using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.leaderwriters {

	///<summary>This is a factory for dots as in a dotted lead. As for spaces, as a subclass of leaders</summary>
	internal class DotFactory : LeaderFactory {

		///<summary>This allows subclasses to specialize what is made as a dot,a dot or a space.</summary>
		public override PCDATA makeDotImpl(RenderingContext rc, float font_size, LogicalPage page) {

			// A dot is built exactly like a space. Only getCharacter and getSpacing, read from the
			// settings, make this a dotted leader.
			PCDATA temp = new PCDATA(rc, font_size, page);
			return temp;
		}


		public override char getCharacter(RenderingContext rc) {
			return rc.Settings.LeaderDot;
		}

		public override float getSpacing(RenderingContext rc) {
			return rc.Settings.LeaderDotSpacing;
		}



	}

}
