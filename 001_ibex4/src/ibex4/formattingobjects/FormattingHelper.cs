/*
 * Reparents a collection of child nodes onto a cloned parent, which is needed when a node is
 * copied so that its children point at the copy.
 */
using System.Collections;
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.formattingobjects
{

    internal class FormattingHelper
    {
        public static void setParentOfAllChildrenInCollection(ObjectWithAttributes clone, ExtendedList<object> children)
        {
            // The list overload skips null or empty lists. It casts each element to
            // ObjectWithAttributes, so every element must be of that type.
            if (!ExtendedList<object>.empty(children))
            {
                foreach (ObjectWithAttributes object_with_attributes in children)
                {
                    object_with_attributes.setParent(clone);
                }
            }
        }

        public static void setParentOfAllChildrenInCollection(ObjectWithAttributes clone, IEnumerable children)
        {
            // The enumerable overload accepts null. Each element is cast to
            // BlockOrInlineLevelNode.
            if (children is null) return;

            foreach (BlockOrInlineLevelNode object_with_attributes in children)
            {
                object_with_attributes.setParent(clone);
            }
        }
    }

}
