/*
 * Writes one float through the rendering context; the double constructor narrows to float
 * precision.
 */
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
    internal class PrimitiveFloat : Primitive
    {
	private float value;
	public PrimitiveFloat(float n)
	{
	    value = n;
	}
	public PrimitiveFloat(double n)
	{
	    value = (float)n;
	}
	public override void writeAsPDF(RenderingContext rc)
	{
	    rc.write(value);
	}
    }
}
