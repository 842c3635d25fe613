/*
 * Horizontal background position. The keywords left, center and right become 0%, 50% and 100%
 * through the shared static map, which TranslatedLengthPercentage reads in setSpecified. Any other
 * value passes through unchanged.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.renderer;


namespace ibex4.properties.bases
{
	abstract internal class BackgroundPositionHorizontal : TranslatedLengthPercentage
	{
		private static ExtendedMap<object, object> _word_to_percentage_map = new ExtendedMap<object, object>();

		public BackgroundPositionHorizontal(RenderingContext rc) : base(rc)
		{
		}

		public BackgroundPositionHorizontal(RenderingContext rc, ePercentRefersTo refers) : base(rc)
		{
			setRefersTo(refers);
		}

		/// <summary>
		/// The static constructor fills the map once, before any instance can look values up.
		/// </summary>
		static BackgroundPositionHorizontal()
		{
			_word_to_percentage_map["left"] = "0%";
			_word_to_percentage_map["center"] = "50%";
			_word_to_percentage_map["right"] = "100%";
		}

		override protected ExtendedMap<object, object> getMap()
		{
			return BackgroundPositionHorizontal._word_to_percentage_map;
		}
	}
}
