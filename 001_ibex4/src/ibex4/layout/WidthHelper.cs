using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;
using ibex4.visitors;

namespace ibex4.layout {
    /// <summary>
    /// Infers float width.
    /// </summary>
    abstract class WidthHelper {

        /// <summary>
        /// Infers a float width from the amount of content in the float. The width is limited by
        /// the side float maximum width percentage of the rendering settings, but never made smaller
        /// than a width specified on the content; when nothing gives a width, the side float default
        /// width percentage is used.
        /// </summary>
        /// <param name="rc">the rendering context</param>
        /// <param name="containing_ref_area">the reference area whose content width the percentages apply to</param>
        /// <param name="flot">the flot that is the subject of the inference.</param>
        /// <returns>the inferred width</returns>
        public static int inferFloatWidth(RenderingContext rc, ObjectWithAttributes containing_ref_area, BlockOrInlineLevelNode flot) {
            // A missing float takes no width.
            if (flot==null) {
                return 0;
            }

            // Both limits are percentages of the containing area's content width, truncated to
            // whole units; e.g. 30% and 50% of 100000 give 30000 and 50000.
            int default_width = (int)(rc.Settings.SideFloatDefaultWidthPercentage / 100.0f * containing_ref_area.content_ipd);

            int max_width = (int)(rc.Settings.SideFloatMaxWidthPercentage / 100.0f * containing_ref_area.content_ipd);

            ObjectWithAttributes floatParent = flot.getParent();

            AutoData adata = flot.getCalculateAutoData(rc, 0);
            int floatWidthX = adata.all_words_mps;

            // The word-based width is capped first, so content of 70000 becomes 50000 with the
            // limits above.
            if (floatWidthX>max_width) {
                floatWidthX = max_width;
            }
            // This runs after the cap, so a specified minimum wins over the maximum: with a
            // minimum of 60000 the capped 50000 is raised back to 60000.
            if (floatWidthX < adata.minimum_width_specified) {
                floatWidthX = adata.minimum_width_specified;
            }

            // Zero here means no word width and no specified minimum, or a zero maximum; only then
            // does the default percentage apply.
            if (floatWidthX == 0) {
                // Use the default width
                floatWidthX = default_width;
            }

            return floatWidthX;
        }
    }
}
