using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The author of the document, written to the PDF document information.
	/// </summary>
	internal class AuthorProperty : StringProperty, NotParseable
	{
		public static string getPropertyName()
		{
			return "author";
		}

		public override short getId()
		{
			return 264;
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

		public AuthorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
