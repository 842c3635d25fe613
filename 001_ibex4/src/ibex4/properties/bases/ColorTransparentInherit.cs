using System;
using ibex4.renderer;

namespace ibex4.properties.bases
{

    /// <summary>  An abstract base for inherited colour property - exists due to background-color allowing
	/// transparent </summary>
	[Serializable]

	internal abstract class ColorTransparentInherit : ColorInherit
	{
		public ColorTransparentInherit(RenderingContext rc) : base(rc)
		{
		}

		protected override bool getAllowTransparent()
		{
			return true;
		}

	}
}
