namespace ibex4.interfaces
{
	/// <summary>
	/// This is for visitors that traverse a chain.
	/// </summary>
	internal interface IVisitable
	{
		void accept(IVisitor visitor);
	}
}
