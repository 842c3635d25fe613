using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.svg
{
	/// <summary>
	/// What one SVG image needs while it is read and rendered: the node tree, the FO that holds it, the rendering
	/// context, the gradient brushes made so far, the PDF resources and nested images it uses and the size it takes.
	/// </summary>
	internal class SvgInfo
	{
		public SvgTree tree;
		public ObjectWithAttributes containing_fo;
		public RenderingContext rc;

		/// <summary>
		/// gradient brushes by gradient id
		/// </summary>
		public ExtendedMap<string, object> gradients = new ExtendedMap<string, object>();

		public ResourceUsage resource_usage = new ResourceUsage();
		public ExtendedList<object> nested_images = new ExtendedList<object>();
		public bool use_transparency_group;

		/// <summary>
		/// outer size of the image in points, set when the root svg element is rendered
		/// </summary>
		public float outer_size_X_pts;
		public float outer_size_Y_pts;

		public float inner_width_userspace_pixels;
		public float inner_height_userspace_pixels;

		/// <summary>
		/// width of the rendered image in millipoints
		/// </summary>
		public int getOuterWidth()
		{
			if (outer_size_X_pts > 0)
			{
				return (int)(outer_size_X_pts * 1000);
			}
			if (tree != null && tree.getRoot() != null)
			{
				int w = (int)tree.getRoot().getOuterWidthMps();
				if (w > 0)
				{
					return w;
				}
			}
			return rc == null ? 0 : rc.Settings.SVGDefaultWidthPoints * 1000;
		}

		/// <summary>
		/// height of the rendered image in millipoints
		/// </summary>
		public int getOuterHeight()
		{
			if (outer_size_Y_pts > 0)
			{
				return (int)(outer_size_Y_pts * 1000);
			}
			if (tree != null && tree.getRoot() != null)
			{
				int h = (int)tree.getRoot().getOuterHeightMps();
				if (h > 0)
				{
					return h;
				}
			}
			return rc == null ? 0 : rc.Settings.SVGDefaultHeightPoints * 1000;
		}
	}
}
