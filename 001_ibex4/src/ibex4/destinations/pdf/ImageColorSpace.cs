/*
 * A dictionary-with-stream object, created with number 0, that holds an image's color map bytes.
 */
using ibex4.collections;
using ibex4.destinations.pdf.primitives;


using ibex4.renderer;


namespace ibex4.destinations.pdf {
	class ImageColorSpace : PDFDictionaryWithStream {

		public ImageColorSpace(): base(0) { }



	}

}
