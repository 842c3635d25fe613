/*
 * Writes nothing. Because it inherits IDCollector, WriterFactory.write can still record ids and
 * index keys for objects that use it.
 */
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations;
using ibex4.destinations.pdf.writers;

namespace ibex4.interfaces
{
	/// <summary>
	/// NoWriter is a dummy class.
	/// </summary>
	class NoWriter : IDCollector, IPDFWriter
	{
		public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
		}
	}
}
