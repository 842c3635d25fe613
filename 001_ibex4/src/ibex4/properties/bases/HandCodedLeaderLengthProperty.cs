/*
 * A leader length expressed as a Space whose percentages refer to width. initialise sets the
 * defaults: minimum 0pt, optimum 12pt and maximum 100%.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class HandCodedLeaderLengthProperty : compound.Space
	{
		public HandCodedLeaderLengthProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}

		override public void initialise(RenderingContext rc)
		{
			getMimimum().setSpecified(rc, "0pt");
			getOptimum().setSpecified(rc, "12pt");
			getMaximum().setSpecified(rc, "100%");
		}
	}
}
