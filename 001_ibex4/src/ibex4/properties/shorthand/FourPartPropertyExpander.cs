/*
 * Turns a shorthand of one to four space-separated values into four side properties, following the
 * CSS top, right, bottom, left order. Each subclass passes eight property ids and a precision
 * level to the constructor. Every side is set through an overload that takes both a physical id
 * and its relative id, and a side is only set if the container does not already have it.
 */
using ibex4.renderer;
using ibex4.regularex;
using ibex4.logical;
using ibex4.logging;

namespace ibex4.properties.shorthand
{
    /// <summary> This class implements the pattern for a shorthand property that simply splits the
	/// property up into four smaller properties. These properties are for instance 
	/// padding and border-width, border-style, border-color, margin.
	/// </summary>
	/// <seealso cref="BorderColorProperty">
	/// </seealso>
    internal abstract class FourPartPropertyExpander : ShortHandPropertyExpander
    {
        /// <summary>
        /// The four physical ids below are each paired with one of the four relative ids that
        /// follow.
        /// </summary>
        private short _idOfTopProperty;
        private short _idOfRightProperty;
        private short _idOfBottomProperty;
        private short _idOfLeftProperty;
        /// <summary>
        /// The relative ids are before, end, after and start, matched with top, right, bottom and
        /// left in that order.
        /// </summary>
        private short _idOfBeforeProperty;
        private short _idOfEndProperty;
        private short _idOfAfterProperty;
        private short _idOfStartProperty;
        private short _precisionLevel;

        /// <summary>
        /// The parameter order is the four physical ids, then the relative ids in the order before,
        /// end, after, start, then the precision level.
        /// </summary>
        public FourPartPropertyExpander(short nameTop, short nameRight, short nameBottom, short nameLeft, short nameBefore, short nameEnd, short nameAfter, short nameStart, short precisionLevel)
        {
            _idOfTopProperty = nameTop;
            _idOfLeftProperty = nameLeft;
            _idOfBottomProperty = nameBottom;
            _idOfRightProperty = nameRight;
            _idOfBeforeProperty = nameBefore;
            _idOfStartProperty = nameStart;
            _idOfAfterProperty = nameAfter;
            _idOfEndProperty = nameEnd;
            _precisionLevel = precisionLevel;
        }

        public override void createRealProperties(RenderingContext rc, ObjectWithAttributes container, string s)
        {
            // The number of values decides the mapping, as in CSS.
            string[] items = RegexWrapper.Split(s, " ");
            if (items.Length == 1)
            {
                // One value goes to all four sides. The whole string s is passed, not items[0].
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, s, _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, s, _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, s, _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, s, _precisionLevel);
            }
            else if (items.Length == 2)
            {
                // Two values: the first goes to top and bottom, the second to right and left.
                // Example: "1pt 2pt" gives top 1pt, bottom 1pt, right 2pt, left 2pt.
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, items[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, items[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, items[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, items[1], _precisionLevel);
            }
            else if (items.Length == 3)
            {
                // Three values: top, then right and left together, then bottom. Example: "1pt 2pt
                // 3pt" gives left 2pt and bottom 3pt.
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, items[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, items[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, items[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, items[2], _precisionLevel);
            }
            else if (items.Length == 4)
            {
                // Four values are applied in clockwise order: top, right, bottom, left.
                setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, items[0], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, items[1], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, items[2], _precisionLevel);
                setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, items[3], _precisionLevel);
            }
            else
            {
                // Any other number of values is logged as a warning and no side is set.
                Logger.getLogger().warning("Could not set compound property from value '" + s + "'");
            }
        }
    }
}
