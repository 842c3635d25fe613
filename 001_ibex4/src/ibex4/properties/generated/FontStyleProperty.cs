using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether the text is rendered with a normal, italic, oblique or backslanted face.
	/// </summary>
	internal class FontStyleProperty : EnumProperty
	{
		public static string getPropertyName()
		{
			return "font-style";
		}

		public override short getId()
		{
			return 70;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "normal");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "normal";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public FontStyleProperty(RenderingContext rc) : base(rc, "normal", "italic", "oblique", "backslant")
		{
		}
	}
}
