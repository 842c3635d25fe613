using ibex4.destinations.pdf.writers;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.layout;
using ibex4.interfaces;

namespace ibex4.utils
{
	/// <summary>
	///  Pretends to be an extended list but really just keeps segments
	///  for pdf generation. The pdf writer uses that extended list
	///  interface for historical reasons so this solution gets the
	///  writer working.
	/// </summary>

	internal class SegmentListWrapper : ObjectWithAttributes , IPDFWritable {
    
		/// <summary>
		/// The field called segments in the PDF writer. This stuff is 
		/// kind of pseudo "Extended List" for the pdf writer.
		/// </summary>

		protected ExtendedList<object> _segments = new ExtendedList<object>();

		/// <summary>
		/// null safe.
		/// </summary>
		public static bool empty(SegmentListWrapper other) {
			// A null wrapper counts as empty, so callers need not check for null first.
			return other==null || other.size()==0;
		}

		public SegmentListWrapper(RenderingContext rc) : base(rc) {}
    	
		public void push_back(GraphicObjectWithAttributes segment) {
			// null segments are ignored.
			if (segment==null) return;
			
			// Null segments never reach the list, so size() counts only real segments.
			_segments.push_back(segment);		
		}	

		public ExtendedList<object> getSegments() {
        
			// Returns the live list, not a copy, so changes made by the caller alter this wrapper.
			return _segments;	
		}
    
		/// <summary>
		/// Removes all segments.
		/// 
		/// null safe.
		/// </summary>

		public void clear() {
			if (_segments!=null) {	
				_segments.clear();
			}
		}
		
		public int size() {
			return _segments.Count;
		}

		public IPDFWriter getWriter() {
			// A new writer is created on every call.
			return new PDFSegmentListHolderWriter();
		}
	}
}
