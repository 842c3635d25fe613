/*
 * Writes an int array as a PDF array, with values separated by spaces. A line break follows every
 * sixteenth value.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives
{
                class PrimitiveArrayOfInts : Primitive
        {
        private int[] values;

        public PrimitiveArrayOfInts(int[] v)
        {
            values = v;
        }

        public override void writeAsPDF(RenderingContext rc)
        {
            rc.openSquare();
            // values must not be null. An empty array is written as [].
            for (int i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    rc.space();
                }
                // For index 16, 32 and so on, a line break comes after the space. With 17 values,
                // the 17th starts a new line.
                if (i != 0 && i % 16 == 0)
                {
                    rc.cr();
                }
                rc.write(values[i]);
            }
            rc.closeSquare();
        }

        public void setValues(int[] _new)
        {
            values = _new;
        }
        public int[] getValues()
        {
            return values;
        }
    }
}
