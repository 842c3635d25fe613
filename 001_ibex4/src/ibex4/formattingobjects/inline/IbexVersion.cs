/*
 * Produces the build-independent version string in place of a page number. Its dynamic-content
 * update replaces the inherited page-number text.
 */
using ibex4.renderer;
using ibex4.versioning;

namespace ibex4.formattingobjects.inline
{
	/// <summary>
	/// IbexVersion corresponds to ibex:version
	/// </summary>
	class IbexVersion : FOPageNumber
	{
		
		internal IbexVersion(RenderingContext rc) : base(rc)
		{
			setHasDynamicContent(true);
		}
		
		public override string getDescriptionForErrorMessages()
		{
			return "version";
		}

		public override void updateDynamicContent(RenderingContext rc)
		{
			setTextFromNumber(XVersion.GetBuildIndependentVersion());
		}
	}
}
