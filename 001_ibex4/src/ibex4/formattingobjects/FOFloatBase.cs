/*
 * Holds a float's side in two forms: an enum style, which setFloatStyle can replace, and the
 * specified string given at construction. The string queries compare against exact, case-sensitive
 * literals. getEffectiveSide instead maps the enum to left or right using the odd or even logical
 * page number from the rendering context, so inside and outside floats swap sides between odd and
 * even pages.
 */
using System;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    abstract class FOFloatBase : BlockWithBlockLevelChildren, IOutOfLineElement
    {
        /// <summary>
        /// Starts as undefined, but the constructor overwrites it, and setFloatStyle can change it
        /// later without touching _specified_style.
        /// </summary>
        private constants.float_style _style = constants.float_style.undefined;
        /// <summary>
        /// Only the string queries read this, so a null or unrecognised value makes each of them
        /// return false.
        /// </summary>
        private string _specified_style;
        private IFloatAnchor _anchor;

        public FOFloatBase(RenderingContext rc, constants.float_style astyle, string specified_style) : base(rc)
        {
            _style = astyle;
            _specified_style = specified_style;
        }

        public bool getIsStartFloat()
        {
            // Start is matched together with left, and end together with right, by string alone,
            // with no regard to writing direction.
            return ("left".Equals(_specified_style) || "start".Equals(_specified_style));
        }

        public bool getIsEndFloat()
        {
            return ("right".Equals(_specified_style) || "end".Equals(_specified_style));
        }

        public bool getIsInsideFloat()
        {
            return "inside".Equals(_specified_style);
        }

        public bool getIsOutsideFloat()
        {
            return "outside".Equals(_specified_style);
        }

        public bool getIsSideFloat()
        {
            return getIsStartFloat() || getIsEndFloat();
        }

        public float_style getFloatStyle()
        {
            return _style;
        }

        private bool getIsLeft()
        {
            return _style == float_style.left;
        }

        private bool getIsRight()
        {
            return _style == float_style.right;
        }

        public bool getIsInside()
        {
            return _style == float_style.inside;
        }

        public bool getIsOutside()
        {
            return _style == float_style.outside;
        }

        public void setFloatStyle(float_style style)
        {
            _style = style;
        }

        public IFloatAnchor getAnchor()
        {
            return _anchor;
        }

        public void setAnchor(IFloatAnchor anchor)
        {
            _anchor = anchor;
        }

        /// <summary>
        /// True for left, for inside on an odd logical page, or for outside on an even one; for
        /// example, inside gives true on page 3 and false on page 4.
        /// </summary>
        public bool getIsEffectivelyLeft(RenderingContext rc)
        {
            bool result = false;
            if (getIsLeft())
            {
                result = true;
            }
            else
            if (rc.getLogicalPageNumberIsOdd())
            {
                if (getIsInside())
                {
                    result = true;
                }
            }
            else
            if (!rc.getLogicalPageNumberIsOdd())
            {
                if (getIsOutside())
                {
                    result = true;
                }
            }
            return result;
        }

        public bool getIsEffectivelyRight(RenderingContext rc)
        {
            bool result = false;
            if (getIsRight())
            {
                result = true;
            }
            else
            if (rc.getLogicalPageNumberIsOdd())
            {
                if (getIsOutside())
                {
                    result = true;
                }
            }
            else
            if (!rc.getLogicalPageNumberIsOdd())
            {
                if (getIsInside())
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Right is tested before left; a style that is none of left, right, inside or outside,
        /// such as undefined, is returned unchanged.
        /// </summary>
        public float_style getEffectiveSide(RenderingContext rc)
        {
            if (getIsEffectivelyRight(rc))
            {
                return float_style.right;
            }
            else
            if (getIsEffectivelyLeft(rc))
            {
                return float_style.left;
            }
            else
            {
                return _style;
            }
        }
    }
}
