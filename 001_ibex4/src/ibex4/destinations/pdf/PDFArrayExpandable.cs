/*
 * PDF array object that starts empty and grows through add; it writes "[]" when nothing was added.
 */
namespace ibex4.destinations.pdf
{
    using PrimitiveArrayExpandable = ibex4.destinations.pdf.primitives.PrimitiveArrayExpandable;
    using IWriteableAsPDF = ibex4.interfaces.IWriteableAsPDF;
    using RenderingContext = ibex4.renderer.RenderingContext;

	internal class PDFArrayExpandable : PDFObject
	{
		private PrimitiveArrayExpandable contents;

		public PDFArrayExpandable() : base(0)
		{
		}

		/// <summary>
		/// Null values are skipped; contents is created on the first non-null add, and returning
		/// this allows chained adds.
		/// </summary>
		public PDFArrayExpandable add(IWriteableAsPDF w)
		{
			if (w != null)
			{
				if (contents == null)
				{
					contents = new PrimitiveArrayExpandable();
				}
				contents.add(w);
			}
			return this;
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			rc.openObject(getNumber());
			if (contents == null)
			{
				rc.openSquare();
				rc.closeSquare();
			}
			else
			{
				contents.writeAsPDF(rc);
			}
			rc.cr();
			rc.closeObject();
		}
	}
}
