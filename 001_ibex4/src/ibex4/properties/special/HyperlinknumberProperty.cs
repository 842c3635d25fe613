using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.special
{
	/// <summary>
	///  Internal, inherited property: the object number of the basic-link that contains an object, 0 outside links.
	/// </summary>
	internal class HyperlinknumberProperty : Property
	{
		public HyperlinknumberProperty(RenderingContext rc) : base(rc)
		{
			_type = ePropertyType.integer;
		}

		public static string getPropertyName()
		{
			return "hyperlinknumber";
		}

		public override short getId()
		{
			return 262;
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "0");
		}
	}
}
