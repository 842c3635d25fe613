using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  Specifies whether an avoidable inline break on the end side should retain the start space.
	/// </summary>
    class SpaceRetainProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "space-retain";
		}

		public override short getId()
		{
			// Id 257 identifies this property and must not collide with other property ids.
			return 257;
		}

		public override void initialise(RenderingContext rc)
		{
			// initialise and getDefault both use "discard"; change them together.
			setSpecified(rc, "discard");
		}

        public static string getDefault(RenderingContext rc)
		{
			return "discard";
		}

		/// <returns>  The name of this property  </returns>
		public override string getName()
		{
			return getPropertyName();
		}

		/// <summary> Construct a SpaceRetain property using
		/// 'discard' as default.
		/// </summary>
		/// <param name="rc">The rendering context.</param>
		public SpaceRetainProperty(RenderingContext rc) : base(rc)
		{
		}
    }
}
