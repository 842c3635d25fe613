/*
 * Number-typed property that first tries the string as an expression. It falls back to ordinary
 * parsing only when that test rejects it.
 */
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class NumberProp : Property
    {
        public NumberProp(RenderingContext rc) : base(rc)
        {
            _type = ePropertyType.number;
        }

        public override void setSpecified(RenderingContext rc, string s)
        {
            if (LengthPercentage.setIfExpression(this, s)) { }
            else base.setSpecified(rc, s);
        }
    }
}
