/*
 * Abstract FOBlock subtype that holds one long byte offset; setByteOffset stores it and
 * getByteOffset reads it back.
 */
using ibex4.renderer;

namespace ibex4.formattingobjects
{
    internal abstract class FOInlineWithByteOffsetForIndexing : FOBlock
    {
        public FOInlineWithByteOffsetForIndexing(RenderingContext rc) : base(rc) { }

        /// <summary>
        /// valid for FoIndexPageNumberSuffix and FoIndexPageCitationListSeparator and FoIndexPageCitiationRangeSeparator and FOIndexPageNumberPrefix
        /// </summary>
        private long _byte_offset;
        /// <summary>
        /// Returns this, so the offset can be set in the same expression as construction. An offset
        /// that was never set reads as 0.
        /// </summary>
        public FOInlineWithByteOffsetForIndexing setByteOffset(long off)
        {
            _byte_offset = off;
            return this;
        }
        public long getByteOffset()
        {
            return _byte_offset;
        }
    }
}
