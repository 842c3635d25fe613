/*
 * Block-level wrapper placeholder that behaves as an FOBlock, is flagged as a wrapper through
 * ITreatAsWrapper, and keeps its type when copied.
 */
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.formattingobjects;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// FO Wrapper :-)
	/// </summary>
	internal class FOWrapper_Placeholder_BlockLevel : FOBlock, ITreatAsWrapper
	{
		public FOWrapper_Placeholder_BlockLevel(RenderingContext rc)
			: base(rc)
		{
		}

		public override FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOWrapper_Placeholder_BlockLevel(rc);
		}
	}
}
