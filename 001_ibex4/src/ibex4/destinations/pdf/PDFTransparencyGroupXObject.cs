/*
 * Wraps one child image as an XObject. The child is reported as its dependent object and supplies
 * the width and height. Unique names use the prefix "tg". The size queries return 0 until
 * setImageXObject has been given a BitmapImageXObject.
 */
using ibex4.renderer;
using ibex4.utils.helpers;
using System;

namespace ibex4.destinations.pdf {
    internal class PDFTransparencyGroupXObject : XObject {
        private XObject _child_image;

        public PDFTransparencyGroupXObject(int number) : base(number) {
        }

        /// <summary>
        /// Replaces any earlier child; a null child makes both size queries return 0.
        /// </summary>
        public void setImageXObject(XObject child) {
            _child_image = child;
        }

        public override XObject getDependendentObject() {
            return _child_image;
        }

        // I don't know if transparent images can have fonts, so this is defensive programming
        protected override bool getUsesFonts() {
            return false;
        }

        public override String getPrefixForUniqueName() {
            return "tg";
        }

        /// <summary>
        /// Returns 0 when no child is set or the child is not a bitmap; getWidthMps follows the
        /// same rule.
        /// </summary>
        public int getHeightMps() {
            if (_child_image == null) {
            }
            else {
                if (_child_image is BitmapImageXObject) {
                    BitmapImageXObject bitmap = (BitmapImageXObject)_child_image;
                    return bitmap.getHeightMps();
                }
            }

            return 0;
        }

        public int getWidthMps() {
            if (_child_image == null) {
            }
            else {
                if (_child_image is BitmapImageXObject) {
                    BitmapImageXObject bitmap = (BitmapImageXObject)_child_image;
                    return bitmap.getWidthMps();
                }
            }

            return 0;
        }
    }
}
