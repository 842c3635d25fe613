using ibex4.collections;

namespace ibex4.fonts {
	public abstract partial class CodePage932 {

		private static ExtendedMap<int, int> _unicode_to_glyph_index;
		public static int getGlyphIndex(int code_point) {
			if (_unicode_to_glyph_index.ContainsKey(code_point)) {
				return _unicode_to_glyph_index[code_point];
			}
			else {
				return 0;
			}
		}
	}
}
