namespace ibex4.svg.nodes
{
	/// <summary>
	/// The image element: a raster or SVG image placed in the rectangle x, y, width, height.
	/// </summary>
	internal class ImageNode : Node
	{
		public override string getTypeName()
		{
			return "image";
		}

		public override bool getSupportsTransform()
		{
			return true;
		}
	}
}
