/*
 * Reads a node's transform attribute once at construction and parses it only when present and
 * non-empty; otherwise getTransform returns a new identity transform on each call.
 */
using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
    class TransformProperty
    {
        SvgTransform _transform;
        public TransformProperty(Node node)
        {
            string trans_str = node.getString("transform");
            if (trans_str != null && trans_str.Length > 0)
            {
                _transform = SvgTransform.make(trans_str);
            }
        }

        public SvgTransform getTransform()
        {
            if (_transform == null)
            {
                return new SvgTransform();
            }
            return _transform;
        }
    }
}
