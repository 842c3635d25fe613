/*
 * Marks a folio-prefix block; it adds nothing to FOBlock except that copies made through
 * createObjectOfSameClass keep this type.
 */
using ibex4.renderer;
using ibex4.formattingobjects;

namespace ibex4.formattingobjects
{
	/// <summary>
	/// Folios.
	/// </summary>
	internal class FOFolioPrefix : FOBlock
	{
		public FOFolioPrefix(RenderingContext rc)
			: base(rc)
		{
		}

		public override FOBlock createObjectOfSameClass(RenderingContext rc)
		{
			return new FOFolioPrefix(rc);
		}
	}
}
