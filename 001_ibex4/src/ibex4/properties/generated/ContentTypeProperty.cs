/*
 * Defines content-type as a plain string property whose initial value is "auto". getName delegates
 * to the static getPropertyName, so the instance and static lookups give the same name.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The content type of an object, e.g. "content-type:image/svg+xml" or "namespace-prefix:svg".
	/// </summary>
	internal class ContentTypeProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "content-type";
		}

		public override short getId()
		{
			return 216;
		}

		public override void initialise(RenderingContext rc)
		{
			// Keep this literal equal to the one getDefault returns; change both together.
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

		public ContentTypeProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
