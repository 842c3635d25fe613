/*
 * Space-based length property. The caller supplies the percentage base, or the one-argument form
 * uses width.
 */
using ibex4.constants;
using ibex4.exceptions;
using ibex4.collections;
using ibex4.renderer;


namespace ibex4.properties.bases
{
    abstract internal class LengthSpaceInherit : compound.Space
	{
		public LengthSpaceInherit(RenderingContext rc, ePercentRefersTo ep) : base(rc, ep)
		{ }


		// percent refers to parent width
		public LengthSpaceInherit(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{ }
	}
}
