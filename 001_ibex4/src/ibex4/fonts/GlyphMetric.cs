/*
 * Holds one glyph's advance width, left side bearing, an offset and the Unicode code points
 * appended for it. The setters store values and the getters return them unchanged.
 */
using ibex4.formattingobjects;
using ibex4.utils.helpers;


namespace ibex4.fonts
{
	/**
	 * Typed interface over GlyphMetrics.
	 */
	class GlyphMetric{
		private int _advanceWidth;
		private int _leftSideBearing;
		private int _offset;

		public ExtendedList<int> m_unicodeCodes=new ExtendedList<int>();
		public void addUnicode(int unicodeCode){
			m_unicodeCodes.push_back(unicodeCode);
		}
		public int getWidth() {
			return _advanceWidth;
		}
		public void setWidth(int n) {
			_advanceWidth=n;
		}
		public void setLSB(int n) {
			_leftSideBearing=n;
		}
		public int getLSB() {
			return _leftSideBearing;
		}

		public int getOffset() {
			return _offset;
		}
		public void setOffset(int offset) {
			_offset=offset;
		}
	}
}
