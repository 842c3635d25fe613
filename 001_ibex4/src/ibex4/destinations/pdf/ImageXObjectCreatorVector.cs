/*
 * Wraps a vector image as a form XObject. The image's drawing data becomes the content stream, and
 * its used fonts and resource usage are passed on for writing.
 */
using ibex4.destinations.pdf;
using ibex4.imageloaders;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.destinations.pdf {

	class ImageXObjectCreatorVector : ImageXObjectCreator {
			public XObject create(RenderingContext rc, VectorImage image) {

            VectorImageFormXObject xo = new VectorImageFormXObject();

            xo.setUsedFonts(image.getUsedFonts());

            xo.append(image.getVectorData());
            xo.setResourceUsage(image.getResources());


            return xo;
        }
    
    }

}
