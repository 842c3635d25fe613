using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies a prioritised, comma-separated list of font family names and generic family names.
	/// </summary>
	internal class FontFamilyProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "font-family";
		}

		public override short getId()
		{
			return 64;
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, getDefault(rc));
		}

		public static string getDefault(RenderingContext rc)
		{
			if (rc == null || rc.Settings == null)
			{
				return "helvetica";
			}
			return rc.Settings.DefaultFontFamily;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public FontFamilyProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
