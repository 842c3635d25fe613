using System;
using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.bases
{
    /// <summary> An abstract base of URI type. </summary>
	[Serializable]
	internal abstract class UriNoneInherit : StringProperty
	{

		public UriNoneInherit(RenderingContext rc) : base(rc)
		{
			// The value is held as a plain string; only this type marks it as a URI.
			_type = ePropertyType.uri;
		}

	}
}
