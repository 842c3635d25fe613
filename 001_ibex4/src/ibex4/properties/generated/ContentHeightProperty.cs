using ibex4.constants;
using ibex4.properties.bases;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the height of the content of a graphic: auto, scale-to-fit, scale-down-to-fit, scale-up-to-fit, a length or a percentage of the intrinsic height.
	/// </summary>
	internal class ContentHeightProperty : LengthPercentageAutoInherit
	{
		public static string getPropertyName()
		{
			return "content-height";
		}

		public override short getId()
		{
			return 99;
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

		public ContentHeightProperty(RenderingContext rc) : base(rc, ePercentRefersTo.content)
		{
		}

		/// <summary>
		/// The scaling keywords are kept as they are; anything else is parsed as auto, a length or a percentage.
		/// </summary>
		public override void setSpecified(RenderingContext rc, string s)
		{
			if (ScalingConstants.SCALE_TO_FIT.Equals(s) || ScalingConstants.SCALE_DOWN_TO_FIT.Equals(s) || ScalingConstants.SCALE_UP_TO_FIT.Equals(s))
			{
				set(ePropertyType.strng, s);
			}
			else
			{
				base.setSpecified(rc, s);
			}
		}
	}
}
