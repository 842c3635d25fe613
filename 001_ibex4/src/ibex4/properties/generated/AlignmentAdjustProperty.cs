using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the point of this inline object that is aligned with the alignment-point of the parent: a baseline keyword, a length or a percentage.
	/// </summary>
	internal class AlignmentAdjustProperty : AbstractAlignmentAdjustProperty
	{
		public static string getPropertyName()
		{
			return "alignment-adjust";
		}

		public override short getId()
		{
			return 92;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "auto");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "auto";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public AlignmentAdjustProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
