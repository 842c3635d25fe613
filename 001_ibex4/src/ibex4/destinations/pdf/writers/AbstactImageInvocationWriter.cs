using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Helpers shared by the writers that place images (fo:external-graphic and
	/// background images): they make sure the image has its image XObject, wrap it
	/// in a transparency group where the image has an alpha mask, register the
	/// XObject (or the group) for writing, give the name the page content invokes
	/// it by, and add an image invocation to the page.
	/// </summary>
	internal static class AbstactImageInvocationWriter
	{
		/// <summary>
		/// Creates the image's XObject if it has none yet. An image with an alpha mask
		/// is drawn through a transparency group, which is returned; for any other
		/// image null is returned and the image XObject itself is invoked. Either way
		/// the object is entered in the rendering context's image map, so that it is
		/// written to the file with the page that uses it.
		/// </summary>
		public static PDFTransparencyGroupXObject createXObjectAndMaybeTransparencyGroup(RenderingContext rc, LogicalImage image)
		{
			if (rc == null || image == null)
			{
				return null;
			}
			rc.createImageXObjectIfNeeded(image);
			XObject xobject = image.getXObject();
			if (xobject == null)
			{
				return null;
			}
			if (image.getHasAlphaMask())
			{
				PDFTransparencyGroupXObject group = rc.getTransparencyGroupForImage(image);
				rc.setImageToXObjectMapping(image, group);
				return group;
			}
			rc.setImageToXObjectMapping(image, xobject);
			return null;
		}

		/// <summary>
		/// The resource name the content stream uses to draw the image: the
		/// transparency group's name when there is one, else the image XObject's.
		/// </summary>
		public static Name getImageNamePointer(LogicalImage image, PDFTransparencyGroupXObject group)
		{
			if (group != null)
			{
				return group.getName();
			}
			if (image == null)
			{
				return null;
			}
			XObject xobject = image.getXObject();
			return xobject == null ? null : xobject.getName();
		}

		/// <summary>
		/// Adds the image invocation to the page, placed with the current transform
		/// (the caller has moved it to the image's corner), in the z-order of the
		/// object that holds the image.
		/// </summary>
		public static void addImageWithTransform(WriterAdapter adapter, TransformationStack tstack, AbstractImageInvocation invocation, ObjectWithAttributes holder, bool add_objects)
		{
			if (adapter == null || tstack == null || invocation == null)
			{
				return;
			}
			int z_index = holder != null ? holder.z_index : invocation.getZIndex();
			adapter.addObject(new Transform(tstack.peek()), invocation, z_index, add_objects);
		}
	}
}
