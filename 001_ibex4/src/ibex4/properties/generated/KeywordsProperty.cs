using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The keywords of the document, written to the PDF document information.
	/// </summary>
	internal class KeywordsProperty : StringProperty, NotParseable
	{
		public static string getPropertyName()
		{
			return "keywords";
		}

		public override short getId()
		{
			return 265;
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

		public KeywordsProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
