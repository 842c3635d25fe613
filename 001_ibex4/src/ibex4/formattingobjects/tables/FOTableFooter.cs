/*
 * Table footer whose own behaviour is naming itself "table-footer" in error messages.
 */
using ibex4.renderer;
using System;

namespace ibex4.formattingobjects.tables
{
	internal class FOTableFooter : FOTableHeaderOrFooter, System.ICloneable
	{
		public FOTableFooter(RenderingContext rc)
			: base(rc)
		{
		}

		public override string getDescriptionForErrorMessages()
		{
			return "table-footer";
		}
	}
}
