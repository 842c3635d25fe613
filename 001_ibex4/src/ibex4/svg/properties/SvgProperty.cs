namespace ibex4.svg.properties {
    /// <summary>
    /// wrapper allows for future possibility of getting on px or cm
    /// </summary>
    internal abstract class SvgProperty {
        /// <summary>
        /// Properties that don't override these read as zero.
        /// </summary>
        public virtual float getFloat() {
            return 0f;
        }

        public virtual int getInt() {
            return 0;
        }
    }
}
