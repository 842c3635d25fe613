using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies an indent applied to the end-edge of the last line-area of a block.
	/// </summary>
	internal class LastLineEndIndentProperty : LengthPercentageInherit
	{
		public static string getPropertyName()
		{
			return "last-line-end-indent";
		}

		public override short getId()
		{
			return 105;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0pt");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0pt";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public LastLineEndIndentProperty(RenderingContext rc) : base(rc, ePercentRefersTo.width)
		{
		}
	}
}
