/*
 * Text part holding a position, the text, a decoration and a pixel length supplied later through
 * setLen. It contributes nothing to the bounding box. forced_length and unforced_length are public
 * fields for callers to set.
 */
using ibex4.svg.properties;

namespace ibex4.svg.paths
{
    internal class GPText : GPPart
    {
        private float x, y;
        public string buffer;
        private float length_px;
        private string decoration;
        public NumericProperty forced_length = null;
        public float unforced_length = 0;

        public GPText(float ax, float ay, string buff, string deco)
        {
            x = ax;
            y = ay;
            buffer = buff;
            decoration = deco;
        }

        /// <summary>
        /// The length stays 0 until this is called.
        /// </summary>
        public void setLen(float alen) { length_px = alen; }
        public float getLen() { return length_px; }
        public string getDecoration() { return decoration; }
        public override void getContainingRect(SvgPoint top_left, SvgPoint bottom_right, bool first) { }
        public float getX() { return x; }
        public float getY() { return y; }
        public string getBuffer() { return buffer; }
    }
}
