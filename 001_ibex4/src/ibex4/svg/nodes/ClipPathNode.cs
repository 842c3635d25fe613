namespace ibex4.svg.nodes
{
	/// <summary>
	/// The clipPath element: the shapes whose outline clips elements that reference it with clip-path; never drawn where it stands.
	/// </summary>
	internal class ClipPathNode : Node
	{
		public override string getTypeName()
		{
			return "clipPath";
		}

		public override bool getSupportsTransform()
		{
			return false;
		}
	}
}
