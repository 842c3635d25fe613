using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the maximum number of pages a repeatable page master reference may generate: an integer or no-limit.
	/// </summary>
	internal class MaximumRepeatsProperty : HandCodedMaximumRepeatsProperty
	{
		public static string getPropertyName()
		{
			return "maximum-repeats";
		}

		public override short getId()
		{
			return 183;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "no-limit");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "no-limit";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public MaximumRepeatsProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
