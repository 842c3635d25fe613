/*
 * Plain holder for where one piece of text sits: its start and before offsets, font size, width,
 * height and the transform at its start. WordBase fills it through the empty constructor and
 * setters. Annotation reads the values back and passes them, in this full constructor's order, to
 * TransformedPlacementRecord.
 */
using ibex4.formattingobjects;
using ibex4.logical;

namespace ibex4.destinations.pdf {
    internal class PlacementRecord {
        protected int _local_space_start_offset = 0;
        public int localSpaceBeforeOffset = 0;
        protected int _width = 0;
        public int _height = 0;
        /// <summary>
        /// Stays 12 only when built with the empty constructor and never set.
        /// </summary>
        protected float _cachedFontSize = 12f;
        protected Transform _transform = null;

        public PlacementRecord() { }
        public PlacementRecord(int local_space_start_offset, int local_space_before_offset, float font_size, int width, int height, Transform transform) {
            _local_space_start_offset = local_space_start_offset;
            localSpaceBeforeOffset = local_space_before_offset;
            _cachedFontSize = font_size;
            _width = width;
            _height = height;
            _transform = transform;
        }
        
        public void setLocalSpaceStartOffset(int v) => _local_space_start_offset = v;
        public void setCachedFontSize(float fs) => _cachedFontSize = fs;
        public void setWidth(int w) => _width = w;
        public void setHeight(int h) => _height = h;
        public void setTransform(Transform t) => _transform = t;

        public Transform getTransform() => _transform;
        public int getLocalSpaceStartOffset() => _local_space_start_offset;

        /// <summary>
        /// Width and height are stored as ints and only widened to float here.
        /// </summary>
        public float getSourceAreaWidthMps() => _width;
        public float getSourceAreaHeightMps() => _height;
        public float getCachedFontSize() => _cachedFontSize;
        public float getBaselineShift() => 0;
    }
}
