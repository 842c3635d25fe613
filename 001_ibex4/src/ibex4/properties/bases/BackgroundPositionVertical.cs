/*
 * Vertical background position. The keywords top, center and bottom become 0%, 50% and 100%
 * through a static map shared by all instances. TranslatedLengthPercentage.setSpecified
 * substitutes the mapped percentage, and unmapped values such as "20pt" are parsed as given.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    abstract internal class BackgroundPositionVertical : TranslatedLengthPercentage
    {
        private static ExtendedMap<object, object> _word_to_percentage_map = new ExtendedMap<object, object>();

        public BackgroundPositionVertical(RenderingContext rc) : base(rc)
        {
        }

        public BackgroundPositionVertical(RenderingContext rc, ePercentRefersTo refers) : base(rc)
        {
            setRefersTo(refers);
        }

        static BackgroundPositionVertical()
        {
            _word_to_percentage_map["top"] = "0%";
            _word_to_percentage_map["center"] = "50%";
            _word_to_percentage_map["bottom"] = "100%";
        }

        override protected ExtendedMap<object, object> getMap()
        {
            return BackgroundPositionVertical._word_to_percentage_map;
        }
    }
}
