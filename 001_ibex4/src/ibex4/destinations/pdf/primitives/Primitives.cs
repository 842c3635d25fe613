/*
 * Defines a PDF integer primitive that writes its stored int through the rendering context.
 */
using ibex4.color;
using H = ibex4.logical.Helpers;
using ibex4.utils;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
    #region Primitives ---------------------------------------- //page 53
      


    class PrimitiveInteger : Primitive
    {
        int value;

        public PrimitiveInteger(int i)
        {
            value = i;
        }
        public override void writeAsPDF(RenderingContext rc)
        {
			 rc.write(value);
        }

    }
	#endregion
}
