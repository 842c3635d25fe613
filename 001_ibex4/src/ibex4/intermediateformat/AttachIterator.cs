namespace ibex4.intermediateformat{
	/// <summary>
	/// this is used by llc to read the subset of the tree
	/// that ends with an ibex "attachments" element
	/// </summary>
	internal class AttachIterator : SubsetIterator {

		/// <summary>
		/// Halts at "attachments" only when that element is in the ibex namespace.
		/// </summary>
		public AttachIterator(IntermediateFormat inter, long offset, string temp_file_name) : base(inter, offset, temp_file_name, halting_namespace_enum.ibex, "attachments"){
		}

	}
}
