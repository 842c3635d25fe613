/*
 * A resources dictionary that owns a ProcSet array, which starts with the PDF and Text entries.
 */
using ibex4.destinations.pdf.primitives;
using ibex4.renderer;
using ibex4.utils;
using ibex4.logical;

namespace ibex4.destinations.pdf.primitives
{
                class ResourcesDictionary : PrimitiveDictionary
        {
    
        /// <summary>
        /// Each dictionary gets its own ProcSet. getProcSet returns that same instance, so any
        /// additions to it are kept.
        /// </summary>
        private ProcSet _procset = new ProcSet();

        public ProcSet getProcSet()
        {
            return _procset;
        }
    }

                class ProcSet : PrimitiveArrayExpandable
                {
                        public ProcSet()
                        {
                               add(Names.PDF);
                               add(Names.TEXT);
                        }
                }
}
