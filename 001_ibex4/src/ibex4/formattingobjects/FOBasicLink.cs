using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
	/// <summary>
	///  A basic-link inline formatting object. Each one gets its own
	///  hyperlink number, taken from its object number.
	/// </summary>

	internal class FOBasicLink : inline.FOInline {
		/// <summary>
		/// Use the object number as the hyperlink number.
		/// </summary>
		public FOBasicLink(RenderingContext rc) : base(rc) {
			// The hyperlink number is the object number cast to int, so each link's number follows
			// its object number.
			setHyperlinkNumber((int)(getObjectNumber()) );	
		}

		public override string getDescriptionForErrorMessages() {
			return "basic-link";
		}
	}
}
