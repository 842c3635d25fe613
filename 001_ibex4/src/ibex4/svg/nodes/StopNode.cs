using System;
using ibex4.svg.properties;

namespace ibex4.svg.nodes
{
	/// <summary>
	/// A stop of a gradient: offset (a fraction 0..1), stop-color and stop-opacity.
	/// </summary>
	internal class StopNode : Node
	{
		public override string getTypeName()
		{
			return "stop";
		}

		public NumericProperty getOffset()
		{
			NumericProperty p = new NumericProperty("offset", this, 0);
			p.setFloat(getFraction("offset", 0));
			p.clamp(0, 1);
			return p;
		}

		public string getStopColor()
		{
			return getString("stop-color", "black");
		}

		public float getStopOpacity()
		{
			return Math.Max(0, Math.Min(1, getFraction("stop-opacity", 1)));
		}
	}
}
