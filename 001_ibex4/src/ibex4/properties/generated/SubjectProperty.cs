using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The subject of the document, written to the PDF document information.
	/// </summary>
	internal class SubjectProperty : StringProperty, NotParseable
	{
		public static string getPropertyName()
		{
			return "subject";
		}

		public override short getId()
		{
			return 263;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public SubjectProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
