namespace ibex4.layout {
    /// <summary>
    /// This is to help determine whether the new content-ipd for the block is wider than the existing content-ipd in the case of an expanding line.
    /// </summary>
    class InlineProgressionDimensionInfo {
        /// <summary>
        /// Stays zero until a caller records a requested ipd.
        /// </summary>
        public int requested_ipd = 0;
        /// <summary>
        /// False until the ipd is known to come from the user.
        /// </summary>
        public bool ipd_specified_by_user = false;
        public InlineProgressionDimensionInfo() {
        }
    }
}
