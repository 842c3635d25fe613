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
	class IbexBinaryReader
	{
        System.IO.BinaryReader _impl;

        public IbexBinaryReader(CachingStream stream)
        {
            // Wraps whatever stream the CachingStream has open now, so open it for reading before
            // constructing.
            _impl = new System.IO.BinaryReader(stream.getImpl());
        }

        public long position()
        {
            return _impl.BaseStream.Position;
        }

        /// <summary>
        /// Reads the length-prefixed form produced by BinaryWriter.Write(string).
        /// </summary>
        public string ReadString()
        {
            return _impl.ReadString();
        }

        public bool ReadBoolean()
        {
            return _impl.ReadBoolean();
        }

        public int ReadInt32()
        {
            return _impl.ReadInt32();
        }

        public float ReadSingle()
        {
            return _impl.ReadSingle();
        }

        public char ReadChar()
        {
            return _impl.ReadChar();
        }

        /// <summary>
        /// The order m11, m12, m21, m22, dx, dy must match IbexBinaryWriter.writeTransform exactly.
        /// Change both together or every later read is misaligned.
        /// </summary>
        public void readTransform(Transform transform)
        {
            transform.m11 = ReadSingle();
            transform.m12 = ReadSingle();
            transform.m21 = ReadSingle();
            transform.m22 = ReadSingle();
            transform.dx = ReadSingle();
            transform.dy = ReadSingle();
        }
    }
}
