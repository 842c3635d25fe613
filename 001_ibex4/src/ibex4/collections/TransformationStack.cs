/*
 * Keeps a stack of Transform entries, each tagged with the object it was pushed for, so code can
 * walk back from the innermost object to an enclosing one. Entries are added by push or
 * pushIdentity and removed by pop, and find searches from the top down for the nearest entry
 * matching a transformation_basis.
 */
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.regions;

namespace ibex4.collections
{
    internal class TransformationStack
    {
        /// <summary>
        /// Held as object, so every read casts back to Transform; the last element is the top and
        /// index 0 the first entry pushed.
        /// </summary>
        private ExtendedList<object> _impl = new ExtendedList<object>();

        public int size()
        {
            return _impl.size();
        }

        public void push(Transform transform)
        {
            _impl.push_back(transform);
        }

        /// <summary>
        /// The values 1, 0, 0, 1, 0, 0 are the identity in the common six-number affine form, so
        /// the object gets a findable entry without changing coordinates.
        /// </summary>
        public void pushIdentity(ObjectWithAttributes transformed_object)
        {
            Transform transform = new Transform(1, 0, 0, 1, 0, 0);
            transform.transformed_object = transformed_object;
            this.push(transform);
        }

        /// <summary>
        /// Popping an empty stack does nothing.
        /// </summary>
        public void pop()
        {
            if (_impl.size() > 0)
            {
                _impl.remove_at(_impl.size() - 1);
            }
        }

        /// <summary>
        /// Returns null when empty, so callers must check.
        /// </summary>
        public Transform peek()
        {
            if (_impl.size() > 0)
            {
                return (Transform)_impl[_impl.size() - 1];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Scans from the newest entry down and returns the first match, or null. parent_object
        /// takes the top entry whatever its object, and the including-normals basis takes any
        /// AReferenceArea. containing_reference_area also wants a reference area but skips
        /// normal-flow and span ones.
        /// </summary>
        public Transform find(transformation_basis basis)
        {
            for (int i = _impl.size() - 1; i >= 0; i--)
            {
                ObjectWithAttributes o = ((Transform)_impl[i]).transformed_object;
                switch (basis)
                {
                    case transformation_basis.parent_object:
                        return ((Transform)_impl[i]);
                    case transformation_basis.containing_reference_area_including_normals:
                        if (o is AReferenceArea)
                        {
                            return ((Transform)_impl[i]);
                        }
                        break;
                    case transformation_basis.containing_reference_area:
                        if (o is AReferenceArea)
                        {
                            if (!(o is NormalFlowReferenceArea) && !(o is SpanReferenceArea))
                            {
                                return ((Transform)_impl[i]);
                            }
                        }

                        break;
                    case transformation_basis.page_viewport_area:
                        if (o is PageViewportArea)
                        {
                            return ((Transform)_impl[i]);
                        }
                        break;
                }

            }

            return null;
        }

        /// <summary>
        /// An index at or past size returns null.
        /// </summary>
        public Transform getAt(int index)
        {
            if (index < _impl.size())
            {
                return (Transform)_impl[index];
            }
            else
            {
                return null;
            }
        }
    }
}
