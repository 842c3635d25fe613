using System.Collections;
using ibex4.collections;
using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    /// <summary>
    ///      <!ELEMENT fo:static-content %block;>
    ///<!ATTLIST fo:static-content
    ///flow-name %string; #REQUIRED
    ///>
    ///So; has an apply-templates which wraps its contents. It can contain block elements.It can chain in page-number-citation
    /// </summary>
    internal class FOStaticContent : AbstractFlowOrStaticContent,
        IContainBlocks,
        AnObjectWhichDoesNotCreateAreas,
        IEnumerable
    {
        public FOStaticContent(RenderingContext rc)
            : base(rc)
        {
        }

        /// <summary>
        /// Empty means no block children have been added yet.
        /// </summary>
        public override bool empty()
        {
            return _children == null || _children.empty();
        }

        /// <summary>
        /// Block children in the order add was called.
        /// </summary>
        private ExtendedList<object> _children = new ExtendedList<object>();
        

        public void add(BlockLevelNode child)
        {
            _children.push_back(child);
        }

        public override bool getCanContainBlockLevelChildren()
        {
            return true;
        }

        /// <summary>
        /// Yields the children in insertion order. If the list is null, it yields an empty sequence
        /// rather than throwing.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (_children == null)
            {
                return new ExtendedList<object>().GetEnumerator();
            }
            return _children.GetEnumerator();
        }
    }
}
