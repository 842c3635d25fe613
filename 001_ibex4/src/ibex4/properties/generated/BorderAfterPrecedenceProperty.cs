using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the precedence of the after border of this object when borders are collapsed: force or an integer.
	/// </summary>
	internal class BorderAfterPrecedenceProperty : PrecedenceBaseProperty
	{
		public static string getPropertyName()
		{
			return "border-after-precedence";
		}

		public override short getId()
		{
			return 191;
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

		public BorderAfterPrecedenceProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
