using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the precedence of the before border of this object when borders are collapsed: force or an integer.
	/// </summary>
	internal class BorderBeforePrecedenceProperty : PrecedenceBaseProperty
	{
		public static string getPropertyName()
		{
			return "border-before-precedence";
		}

		public override short getId()
		{
			return 192;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "0";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public BorderBeforePrecedenceProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
