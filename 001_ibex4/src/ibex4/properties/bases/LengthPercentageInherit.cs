/*
 * Length-percentage property whose percentage base is chosen by the refers-to setting. Width and
 * inline-progression use the parent's width, height and block-progression use the parent's height,
 * and font_size uses this object's own font size.
 */
using ibex4.constants;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class LengthPercentageInherit : LengthPercentage
    {
        public LengthPercentageInherit(RenderingContext rc) : base(rc)
        {
        }

        public LengthPercentageInherit(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        override public Len getPercentageOf(ObjectWithAttributes container)
        {
            switch (_percentRefersTo)
            {
                case ePercentRefersTo.width:
                case ePercentRefersTo.inline_progression_dimension:
                    return getPercentageOfWidthOfParent(container);
                case ePercentRefersTo.height:
                case ePercentRefersTo.block_progression_dimension:
                    return getPercentageOfHeightOfParent(container);
                case ePercentRefersTo.font_size:
                    return getPercentageOfFontSizeOfThis(container);
                // Any other refers-to value returns a new Len with only its units set to
                // eUnits.MPS.
                default:
                    {
                        Len n = new Len();
                        n.units = eUnits.MPS;
                        return n;
                    }
            }
        }
    }
}
