using ibex4.svg.properties;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// The svg element: the root of the document or a nested viewport, with its outer size, viewBox and clip.
	/// </summary>
	internal class SvgNode : Node
	{
		public override string getTypeName()
		{
			return "svg";
		}

		public override bool getSupportsChildren()
		{
			return true;
		}

		/// <summary>
		/// true for the outermost svg element
		/// </summary>
		public bool getIsRoot()
		{
			return getParentNode() == null;
		}

		public bool getHasViewbox()
		{
			return getViewBox() != null;
		}

		public SvgViewbox getViewBox()
		{
			return SvgViewbox.parse(getString("viewBox"));
		}

		/// <summary>
		/// the width attribute as a size on the page, in millipoints (0 where absent)
		/// </summary>
		public float getOuterWidthMps()
		{
			return new OuterWidthProperty(this).getFloat();
		}

		public float getOuterHeightMps()
		{
			return new OuterHeightProperty(this).getFloat();
		}

		public ClipProperty getClipProperty()
		{
			return new ClipProperty(this);
		}
	}
}
