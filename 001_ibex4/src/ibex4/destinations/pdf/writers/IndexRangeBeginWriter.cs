/*
 * Records where an index range starts during PDF writing. The shared singleton is handed the node
 * and gathers its id attributes. When the node has an index-key, it registers a begin entry in the
 * rendering context carrying the key, the index-class and the current physical page number. The
 * end of the range is recorded separately by IndexRangeEndWriter.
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

    class IndexRangeBeginWriter : IDCollector, IPDFWriter
    {
        /// <summary>
        /// This is a singleton.
        /// </summary>
        protected IndexRangeBeginWriter()
        {
        }
        private static IndexRangeBeginWriter _instance = new IndexRangeBeginWriter();
        public static IndexRangeBeginWriter instance()
        {
            return _instance;
        }

		public virtual void write(
			WriterAdapter  adapter,
			AreaStack stack,
			TransformationStack tstack,
			Object obj,
			bool add_objects,
			epass_type pass_type){

			RenderingContext rc = adapter.getRC();

			// Explicit cast: a null obj stays null and is returned on just below, while an object
			// of any other type throws InvalidCastException.
			BlockOrInlineLevelNode fo =(BlockOrInlineLevelNode)obj;
		
			if(fo == null){
				return;
			}	
			
			collectIdAttributes(adapter, tstack, fo, add_objects);
		
			if(fo.GetHasProperty(J.index_key)){
				String index_class = fo.get(J.index_class).getString(fo);
				String index_key = fo.get(J.index_key).getString(fo);
				rc.addIndexBeginEntry(index_key, index_class, fo, rc.getPageNumberPhysical());
			}
		}
    }
}
