/*
 * An image held as already-recorded vector drawing bytes, together with the resources, fonts and
 * nested images that the drawing uses. The loader fills these through setters, and
 * computeDimensions does nothing because sizing happens at creation.
 */
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;
using System.IO;


namespace ibex4.imageloaders {
     class VectorImage : LogicalImage {

        ResourceUsage _resources = new ResourceUsage();
        ExtendedList<object> _nested_images = new ExtendedList<object>();
        UsedFontCollection _usedFonts;
        byte[] _vectorData;

        public void setUsedFonts(UsedFontCollection fonts) {
            this._usedFonts = fonts;
        }

        public UsedFontCollection getUsedFonts() {
            return _usedFonts;
        }

        /// <summary>
        /// ToArray copies the whole stream content regardless of its current position.
        /// </summary>
        public void setVectorData(MemoryStream ms) {
            this._vectorData = ms.ToArray();
        }

        public byte[] getVectorData() {
            return this._vectorData;
        }

        public ResourceUsage getResources() {
            return _resources;
        }

        /// <summary>
        /// Left empty because the dimensions are set when the image is built.
        /// </summary>
        override public void computeDimensions(RenderingContext rc, FOExternalGraphic word) {
            //already done when created
        }

        public void setResourceUsage(ResourceUsage usage) {
            _resources = usage;
        }
        public void setNestedImages(ExtendedList<object> nested) {
            _nested_images = nested;
        }
        public ExtendedList<object> getNestedImages() {
            return _nested_images;
        }
    }
}
