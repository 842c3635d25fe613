/*
 * Writes one object through a writer adapter, given area and transformation stacks, an add-objects
 * flag and the pass type.
 */
using System;
using ibex4.destinations;
using ibex4.collections;
using ibex4.constants;

namespace ibex4.interfaces
{
    internal interface IPDFWriter
    {
        void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, Object obj, bool add_objects, epass_type pass_type);
    }
}
