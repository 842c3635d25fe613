/*
 * Records where an index range ends during PDF writing. The singleton collects the node's id
 * attributes and then, for every non-null node, adds a range-end entry. That entry carries both
 * the logical and the physical page number, whereas the begin writer records only the physical
 * one.
 */
namespace ibex4.destinations.pdf.writers{
	using System;
    using ibex4.collections;
    using ibex4.logical;
    using ibex4.constants;
    using ibex4.formattingobjects;
    using ibex4.renderer;
    using ibex4.layout;
    using ibex4.properties;
    using ibex4.regions;
    using ibex4.utils;
    using ibex4.fonts;
	using ibex4.interfaces;

	class IndexRangeEndWriter : IDCollector, IPDFWriter{
        /// <summary>
        /// This is a singleton.
        /// </summary>
        protected IndexRangeEndWriter()
        {
        }
        private static IndexRangeEndWriter _instance = new IndexRangeEndWriter();
        public static IndexRangeEndWriter instance()
        {
            return _instance;
        }

		public virtual void write(
			WriterAdapter  adapter,
			AreaStack stack,
			TransformationStack  tstack,
			Object obj,
			bool add_objects,
			epass_type pass_type){

			RenderingContext rc = adapter.getRC();

			BlockOrInlineLevelNode fo =(BlockOrInlineLevelNode)obj;
		
			if(fo == null){
				return;
			}	
			collectIdAttributes(adapter, tstack, fo, add_objects);
		
			// Added without checking index-key, so a node with no key still produces an end entry.
			rc.addIndexRangeEnd(fo, rc.getPageNumberLogical(), rc.getPageNumberPhysical());
		}
	}
}
