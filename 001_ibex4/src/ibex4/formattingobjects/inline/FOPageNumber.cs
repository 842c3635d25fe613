using ibex4.renderer;
namespace ibex4.formattingobjects.inline 
{ 
	/**
	 * Provides a standard representation of the page number.
	 */ 
	internal class FOPageNumber : FOBaseForNumbering
	{
		internal FOPageNumber(RenderingContext rc) : base(rc) 
		{
			// The value depends on the page it lands on, so content is flagged dynamic.
			setHasDynamicContent(true);
		}
		
		public override string getDescriptionForErrorMessages()
		{
			return "page-number";
		}
	}
}
