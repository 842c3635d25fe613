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
			float w = new OuterWidthProperty(this).getFloat();
			if (w <= 0 && !getHas("width"))
			{
				w = sizeFromViewBox(true);
			}
			return w;
		}

		public float getOuterHeightMps()
		{
			float h = new OuterHeightProperty(this).getFloat();
			if (h <= 0 && !getHas("height"))
			{
				h = sizeFromViewBox(false);
			}
			return h;
		}

		/// <summary>
		/// Where width or height is absent, the size the viewBox gives it: in proportion to the other one where that
		/// is given, else the viewBox size in px (750 millipoints each); 0 without a viewBox.
		/// </summary>
		private float sizeFromViewBox(bool width)
		{
			SvgViewbox vb = getViewBox();
			if (vb == null || vb.getIsEmpty())
			{
				return 0;
			}
			string other = width ? "height" : "width";
			if (getHas(other))
			{
				float o = width ? new OuterHeightProperty(this).getFloat() : new OuterWidthProperty(this).getFloat();
				if (o > 0)
				{
					return width ? o * vb.width / vb.height : o * vb.height / vb.width;
				}
			}
			return (width ? vb.width : vb.height) * 750f;
		}

		public ClipProperty getClipProperty()
		{
			return new ClipProperty(this);
		}
	}
}
