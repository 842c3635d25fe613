namespace ibex4.intermediateformat{
	/// <summary>
	/// this is used by llc to read ahead in the tree, starting at
	/// the current element of another iterator, with no halt condition
	/// </summary>
	internal class ScanAheadIterator : SubsetIterator {

		/// <summary>
		/// Starts at the other iterator's current element and has no halt name, so it reads on to
		/// the end.
		/// </summary>
		public ScanAheadIterator(IntermediateFormat inter, IFIterator other) : base(inter, other.getOffsetOfCurrentElement(), inter.getTempFileFullPath()){
		}

	}
}
