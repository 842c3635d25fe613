/*
 * Draws an SVG image element. It skips the node when its z-index differs from the pass, when it is
 * not displayed, when it has no href, or when its width or height is not positive. Otherwise it
 * loads the image through the rendering context and records it in the node's SvgInfo. It pushes
 * the node's transform and clip, draws the image as a vector or bitmap reference into the x, y,
 * width, height rectangle, then pops every state it pushed.
 */
using ibex4.formattingobjects;
using ibex4.imageloaders;
using ibex4.logical;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.nodes;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Writes an image element: loads the image xlink:href names (bitmap or SVG) and draws it in the rectangle
	/// x, y, width, height; nothing where width or height is not positive (SVG 1.1 5.7).
	/// </summary>
	internal class ImageNodeWriter : NodeWriter
	{
		public ImageNodeWriter() : base() { }

		public override void write(SvgRenderer r, Node node, int z_index, bool first_pass)
		{
			if (node.getZIndex() != z_index || !isDisplayed(node))
			{
				return;
			}
			// xlink:href wins; a plain href is read only where xlink:href is absent.
			string href = node.getString("xlink:href", node.getString("href"));
			if (href == null || href.Length == 0)
			{
				Logger.getLogger().info("<image> element has no xlink:href");
				return;
			}
			float width = length(node, "width", 0);
			float height = length(node, "height", 0);
			if (width <= 0 || height <= 0)
			{
				return;
			}
			SvgRect rect = new SvgRect(length(node, "x", 0), length(node, "y", 0), width, height);

			RenderingContext rc = r.getRC();
			SvgInfo info = node.getInfo();
			// Where the node has no SvgInfo, null is passed as the containing FO; of the images
			// returned, only the first is drawn.
			ExtendedList<LogicalImage> images = rc.getImage(href, info == null ? null : info.containing_fo, -1, null);
			if (images == null || images.Count == 0)
			{
				Logger.getLogger().warning("cannot load image \"" + href + "\" of an svg <image> element");
				return;
			}
			LogicalImage image = images[0];
			if (info != null)
			{
				info.nested_images.Add(image);
			}

			int pushed = 0;
			if (node.getSupportsTransform())
			{
				pushed += r.pushTransform(node);
			}
			pushed += clip(r, node);

			if (image is VectorImage)
			{
				VectorImage vector = (VectorImage)image;
				// A vector image also gets its own size in millipoints, so the renderer can fit it
				// into rect.
				r.ReferenceExternalImage_Vector(rc, vector, rect, vector.getWidthMps(), vector.getHeightMps());
			}
			else
			{
				r.ReferenceExternalImage_Bitmap(rc, image, rect);
			}

			// Pops exactly as many states as pushTransform and clip reported, so the graphics
			// state is balanced again.
			while (pushed > 0)
			{
				r.popTransform(node);
				pushed--;
			}
		}
	}
}
