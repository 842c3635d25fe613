namespace ibex4.intermediateformat{
	/// <summary>
	/// this is used by llc.
	/// the ScanAheadIterator is used to read 
	/// subsets of the tree for analysis
	/// </summary>
	internal class FolioSuffixIterator : SubsetIterator {

		/// <summary>
		/// Halts at "folio-suffix" only when that element is in the FO namespace.
		/// </summary>
		public FolioSuffixIterator(IntermediateFormat inter, long offset, string temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.fo, "folio-suffix"){
		}

	}
}
