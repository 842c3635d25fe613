/*
 * Declares the string property ref-index-key, whose value starts as the same literal that
 * getDefault reports.
 */
using ibex4.renderer;

namespace ibex4.properties.generated
{
	/// <summary>
	///  The index key whose page numbers an index-page-citation-list shows.
	/// </summary>
	internal class RefIndexKeyProperty : StringProperty
	{
		public static string getPropertyName()
		{
			return "ref-index-key";
		}

		public override short getId()
		{
			return 227;
		}

		/// <summary>
		/// initialise and getDefault each hold their own copy of the default literal, so changing
		/// one without the other makes them disagree.
		/// </summary>
		public override void initialise(RenderingContext rc)
		{
			setSpecified(rc, "");
		}

		public static string getDefault(RenderingContext rc)
		{
			return "";
		}

		public override string getName()
		{
			return getPropertyName();
		}

		public RefIndexKeyProperty(RenderingContext rc) : base(rc)
		{
		}
	}
}
