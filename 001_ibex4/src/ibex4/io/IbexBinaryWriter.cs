using ibex4.destinations.pdf;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.io
{
	/// <summary>
	/// IbexStream is a strem which is used to cache physical difense 
	/// after a logical page has been layed out with all appropriate links
	/// to things on physical (instanciated) later pages.
	///
	/// At the end of the document, all known physical pages are built,
	/// and these caches are then played back, filling in known locations on
	/// physical pages.
	/// </summary>
	class IbexBinaryWriter
	{
        System.IO.BinaryWriter _impl;

        public IbexBinaryWriter(CachingStream stream)
        {
            // Wraps the stream open at construction, so call OpenForWritingAndAssignName first.
            _impl = new System.IO.BinaryWriter(stream.getImpl());
        }

        public void WriteInt32(int value)
        {
            _impl.Write(value);
        }

        /// <summary>
        /// Written length-prefixed, as IbexBinaryReader.ReadString expects.
        /// </summary>
        public void WriteString(string value)
        {
            _impl.Write(value);
        }

        public long position()
        {
            return _impl.BaseStream.Position;
        }

        public void WriteBool(bool value)
        {
            _impl.Write(value);
        }

        public void WriteSingle(float value)
        {
            _impl.Write(value);
        }

        public void WriteLong(long value)
        {
            _impl.Write(value);
        }

        /// <summary>
        /// Six 4-byte floats, 24 bytes per transform, in the order IbexBinaryReader.readTransform
        /// reads them. Reordering here breaks playback.
        /// </summary>
        public void writeTransform(Transform transform)
        {
            WriteSingle(transform.m11);
            WriteSingle(transform.m12);
            WriteSingle(transform.m21);
            WriteSingle(transform.m22);
            WriteSingle(transform.dx);
            WriteSingle(transform.dy);
        }
    }
}
