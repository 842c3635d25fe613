namespace ibex4.parser
{
	/// <summary>
	/// Returns nothing, so any parsed result must be stored through the container.
	/// </summary>
	internal abstract class ParserBase
	{
		/// <param name="container">The properties container.</param>
		/// <param name="property">The target property.</param>
		/// <param name="expr">The value/expression to be parsed.</param>
		public abstract void parse(ibex4.logical.ObjectWithAttributes container, ibex4.properties.Property property, string expr);
	}
}
