using ibex4.svg.nodes;

namespace ibex4.svg.properties
{
	/// <summary>
	/// The gradientTransform attribute of a linear or radial gradient; the identity where it is absent.
	/// </summary>
	internal class GradientTransformProperty
	{
		private SvgTransform _transform;

		public GradientTransformProperty(Node node)
		{
			string s = node.getString("gradientTransform");
			if (s != null && s.Trim().Length > 0)
			{
				_transform = SvgTransform.make(s);
			}
		}

		public SvgTransform getTransform()
		{
			if (_transform == null)
			{
				return new SvgTransform();
			}
			return _transform;
		}
	}
}
