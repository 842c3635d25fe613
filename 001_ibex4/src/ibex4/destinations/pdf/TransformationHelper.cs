using System.Diagnostics;
using System.Linq;
using ibex4.constants;
using ibex4.regions;
using ibex4.logical;
using ibex4.collections;

namespace ibex4.destinations.pdf

{
    /// <summary>
    /// Static helpers that copy a parent matrix from the transformation stack into a new transform,
    /// then apply this element's offset.
    /// </summary>
    abstract class TransformationHelper
    {
        // relative to the content position
        public static Transform makeContentTransform(TransformationStack transform_stack, ObjectWithAttributes transformee)
        {
            // Content always starts from the parent_object basis, whereas the allocation transform
            // uses the element's own transform_basis.
            Transform tparent = transform_stack.find(transformation_basis.parent_object);
            Transform result = new ContentTransform(tparent.m11, tparent.m12, tparent.m21, tparent.m22, tparent.dx, tparent.dy, transformee);

            if (transformee.content_rotation_ccw_degrees == 0)
            {
                // Y is negated because drawing coordinates run opposite to layout offsets, which
                // grow down the page.
                result.multiply(1, 0, 0, 1, transformee.content_offset_left_edge, -transformee.content_offset_top_edge);
            }
            else
            {
                // Rotated content is placed by its origin offset and angle instead of its edge
                // offsets.
                result.multiply(transformee.content_origin_offset_x,
                    -transformee.content_origin_offset_y,
                    transformee.content_rotation_ccw_degrees);
            }
            return result;
        }

        public static Transform makeAllocationTransform(TransformationStack tstack, ObjectWithAttributes transformee)
        {
            // Which stack entry to start from is chosen by the element's transform_basis.
            Transform tparent = tstack.find(transformee.transform_basis);
            Transform result = new AllocationTransform(tparent.m11, tparent.m12, tparent.m21, tparent.m22, tparent.dx, tparent.dy, transformee);

            result.multiply(1, 0, 0, 1, transformee.allocation_offset_left_edge, -transformee.allocation_offset_top_edge);
            return result;
        }

        public static Transform makeTransform(TransformationStack transform_stack, ObjectWithAttributes transformee, int delta_x, int delta_y)
        {
            // Uses whatever is on top of the stack, with no basis lookup.
            Transform parent = transform_stack.peek();
            var result = new Transform(parent.m11, parent.m12, parent.m21, parent.m22, parent.dx, parent.dy, transformee);
            result.multiply(1, 0, 0, 1, delta_x, -delta_y);
            return result;
        }

        public static Transform makeBorderTransform(TransformationStack transform_stack, ObjectWithAttributes transformee, int delta_x, int delta_y)
        {
            Transform parent = transform_stack.peek();
            var result = new BorderTransform(parent.m11, parent.m12, parent.m21, parent.m22, parent.dx, parent.dy, transformee);
            result.multiply(1, 0, 0, 1, delta_x, -delta_y);
            return result;
        }

        public static bool getElementIsInsideRegion(FORegion region, ObjectWithAttributes element)
        {
            // A missing region or element means "not inside" rather than an exception.
            if (region == null || element == null)
                return false;

            Debug.Assert(element.getTransformToContainingRegion() != null,
                "transform to containing region missing in getElementIsInsideRegion");


            // The assert is gone in release builds; a null transform then throws at
            // transformPoint.
            Transform localTransform = element.getTransformToContainingRegion();

            // Example: the transform maps the origin to y = -300 and the height is 50, so the
            // point tested is y = 350.
            XY p = new XY(0, 0);
            localTransform.transformPoint(p);
            // drawing transformations are upside down, so rotate to account for difference
            // between drawing transformations and position calculating transformations
            p.ay = -p.ay;
            // offset by height, because above transform uses top corner when making
            // calcs for contained objects, p points to top left of area
            p.ay += element.allocation_block_progression_dimension;
            // now refers to bottom left corner of element: test from the corner furthest along
            // block progression direction, to allow for elements which have been rotated slightly
            // past the start area, which will still be drawn when they begin at the corner of the 
            // page (depends entirely on renderer implementation of rotated elements.)

            if (region.containsPoint(p))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as getElementIsInsideRegion but against the main reference area; keep the two
        /// in step.
        /// </summary>
        public static bool getElementIsInsideMainReferenceArea(MainReferenceArea mra, ObjectWithAttributes element)
        {
            if (mra == null || element == null)
                return false;

            Debug.Assert(element.getTransformToContainingMainReferenceArea() != null,
                "transform to containing region missing in getElementIsInsideRegion");


            Transform localTransform = element.getTransformToContainingMainReferenceArea();

            XY p = new XY(0, 0);
            localTransform.transformPoint(p);
            // drawing transformations are upside down, so rotate to account for difference
            // between drawing transformations and position calculating transformations
            p.ay = -p.ay;
            // offset by height, because above transform uses top corner when making
            // calcs for contained objects, p points to top left of area
            p.ay += element.allocation_block_progression_dimension;
            // now refers to bottom left corner of element: test from the corner furthest along
            // block progression direction, to allow for elements which have been rotated slightly
            // past the start area, which will still be drawn when they begin at the corner of the 
            // page (depends entirely on renderer implementation of rotated elements.)

            if (mra.containsPoint(p))
            {
                return true;
            }
            return false;
        }
    }
}
