/*
 * A PNG logical image used as a soft mask, created with palette use turned off.
 */
using System.Drawing.Imaging;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.imageloaders
{
    class LogicalImageSMask : LogicalImagePNG
    {
        public LogicalImageSMask() => setPaletteUsed(false);
    }
}
