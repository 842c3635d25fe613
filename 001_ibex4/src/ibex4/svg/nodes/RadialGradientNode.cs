using ibex4.svg.properties;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// The radialGradient element: centre cx, cy, radius r and focus fx, fy (fractions of the bounding box by default, "50%"
	/// where absent), its stops as children.
	/// </summary>
	internal class RadialGradientNode : Node
	{
		public override string getTypeName()
		{
			return "radialGradient";
		}

		public float getCX()
		{
			return getFraction("cx", 0.5f);
		}

		public float getCY()
		{
			return getFraction("cy", 0.5f);
		}

		public NumericProperty getR()
		{
			NumericProperty p = new NumericProperty("r", this, 0.5f);
			p.setFloat(getFraction("r", 0.5f));
			return p;
		}

		public float getFx()
		{
			return getFraction("fx", getCX());
		}

		public float getFy()
		{
			return getFraction("fy", getCY());
		}
	}
}
