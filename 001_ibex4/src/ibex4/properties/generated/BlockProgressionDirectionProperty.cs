/*
 * Defines block-progression-direction as a plain string property whose initial value is "tb".
 * initialise stores that value through setSpecified, and getName returns the same name as the
 * static getPropertyName.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The block-progression-direction that the writing-mode gives.
	/// </summary>
	internal class BlockProgressionDirectionProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "block-progression-direction";
		}

		public override short getId()
		{
			return 261;
		}

		public override void initialise(RenderingContext rc)
		{
			// Keep this literal equal to the one getDefault returns, so the two ways of reading
			// the initial value agree.
			setSpecified(rc, "tb");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "tb";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BlockProgressionDirectionProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
