using ibex4.constants;
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies the amount of extra space on the end side beyond the space inherited from a parent area.
	/// </summary>
	class SpaceEndProperty : compound.Space
	{
		/// <summary>
		/// Static so the name is available without an instance; getName returns the same string.
		/// </summary>
		public static string getPropertyName()
		{
			return "space-end";
		}

		public override short getId()
		{
			// Id 89 identifies this property and must not collide with other property ids.
			return 89;
		}

		/// <returns>  The name of this property  </returns>
		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary> Construct a space-end property whose percentages refer to the
		/// inline progression dimension.
		/// </summary>
		/// <param name="rc">The rendering context.</param>
		public SpaceEndProperty(RenderingContext rc) : base(rc, ePercentRefersTo.inline_progression_dimension)
		{
		}
    }
}
