/*
 * Writes the stored float array as a PDF array: square brackets around the values, with single
 * spaces between them. An empty array writes only the brackets.
 */
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.primitives
{
    internal class PrimitiveArrayOfFloats : Primitive
    {
	private float[] values;
	public PrimitiveArrayOfFloats(float[] _v)
	{
	    values = _v;
	}
	public override void writeAsPDF(RenderingContext rc)
	{
	    rc.openSquare();
	    for(int i = 0; i < values.Length; i++)
	    {
		if(i > 0) rc.space();
		rc.write(values[i]);
	    }
	    rc.closeSquare();
	}
	/// <summary>
	/// Stores the caller's array reference, so later changes to that array show up in the output.
	/// </summary>
	public void setValues(float[] _new)
	{
	    values = _new;
	}
	public float[] getValues()
	{
	    return values;
	}
    }
}
