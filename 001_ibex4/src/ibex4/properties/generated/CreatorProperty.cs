using ibex4.interfaces;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The creator of the document, written to the PDF document information.
	/// </summary>
	internal class CreatorProperty : StringProperty, NotParseable
	{
		public static string getPropertyName()
		{
			return "creator";
		}

		public override short getId()
		{
			return 267;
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

		public CreatorProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
