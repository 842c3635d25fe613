/*
 * A property with a fixed generic name, built from a property type and specified text.
 */
using ibex4.constants;
namespace ibex4.properties.bases
{
	internal class GenericProperty : Property
	{
		public GenericProperty(ePropertyType type, string specified) : base(type, specified)
		{
		}

		public override string getName()
		{
			return "generic-property";
		}
	}
}
