/*
 * Brackets a formatting object's content in a clipping rectangle. Clipping applies when the
 * object's overflow property is hidden or error-if-overflow, or when the settings make overflow
 * invisible. startClipping pushes the rectangle and stopClipping pops it.
 */
using ibex4.collections;
using ibex4.logical;
namespace ibex4.destinations.pdf.writers
{
    abstract class ClippingHelper
    {
        public static bool getContentNeedsClipping(ObjectWithAttributes writee) {
            if (!writee.GetHasProperty(PropertyNames.OVERFLOW))
                return false;
            string property = writee.get(PropertyNames.OVERFLOW).getSpecifiedWithUnits();
            if ("hidden".Equals(property))
                return true;
            if ("error-if-overflow".Equals(property))
                return true;
            return false;
        }

        public static void startClipping(WriterAdapter adapter, TransformationStack tstack,
         ObjectWithAttributes writee, bool add_objects)
        {
            // stopClipping tests this same condition, so each push here is matched by a pop only
            // if the writee's overflow and the settings are unchanged between the two calls.
            if (getContentNeedsClipping(writee) || !adapter.getRC().Settings.OverflowIsVisible)
            {
                Transform t1 = tstack.peek();
                int content_x = 0;
                int content_y = 0;
                // The rectangle sits at the origin of the current transform and spans content_ipd
                // by content_block_progression_dimension.
                PDFBlockContainerClippingRectPush clip =
                    new PDFBlockContainerClippingRectPush(content_x, content_y,
                                          writee.content_ipd, writee.content_block_progression_dimension);

                adapter.addObject(t1, clip, writee.z_index, add_objects);
            }
        }
        public static void stopClipping(WriterAdapter adapter, TransformationStack tstack,
       ObjectWithAttributes writee, bool add_objects)
        {
            if (getContentNeedsClipping(writee) || !adapter.getRC().Settings.OverflowIsVisible)
            {
                PDFClippingRectPop clip = new PDFClippingRectPop();
                adapter.addObject(clip, writee.z_index, add_objects);

            }
        }

    }
}
