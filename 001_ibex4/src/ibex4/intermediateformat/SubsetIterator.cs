using System;
using ibex4.collections;
using ibex4.io;

namespace ibex4.intermediateformat{
	/// <summary>
	/// this class is used by llc to look at subsets of the tree that
	/// has been called by the start element. The subset is defined
	/// by an element name and a FO or ibex namespace. the elements
	/// that are known in the code are below, choose from them
	///  static-content
	///  marker
	///  instream-foreign-object
	///  table-footer
	///  table-header
	///  index-page-number-suffix
	///  index-page-number-prefix
	///  folio-suffix
	///  folio-prefix
	///  flow
	///  attachments
	/// </summary>

	internal class SubsetIterator : IFIterator {

		/// <summary>
		/// Stays null for the main iterator, and then endOfIterator never halts.
		/// </summary>
		private string _halt_on_element_name;
		/// <summary>
		/// could be FO or Ibex namespace
		/// </summary>
		private halting_namespace_enum _halting_namespace;


		public SubsetIterator(IntermediateFormat inter, long offset, string temp_file_name, halting_namespace_enum halting_namespace, string halting_element_name) :  base (inter, offset, temp_file_name){
			_halt_on_element_name = halting_element_name;
			_halting_namespace = halting_namespace;
		}
		/// <summary>
		/// this is used to create the main iterator,
		/// no halt conditions are caseted
		/// </summary>
		public SubsetIterator(IntermediateFormat inter, long offset, string temp_file_name) : base(inter, offset, temp_file_name){
		}

		/// <summary>
		/// Both the local name and the namespace kind must match.
		/// </summary>
		protected override bool endOfIterator(IntermediateFormat inter, string namespace_uri, string element_name){
			// The namespace check stops an element with the same local name in another namespace,
			// such as inside foreign objects, from ending the subset early.
			if(_halt_on_element_name != null){
				if(_halt_on_element_name.Equals(element_name)){
					// Any value other than fo or ibex never halts, even on a name match.
					if(_halting_namespace == halting_namespace_enum.fo && inter.getIsFONamespace(namespace_uri)){
						return true;
					}
					else if(_halting_namespace == halting_namespace_enum.ibex && inter.getIsIbexNamespace(namespace_uri)){
						return true;
					}
				}
			}
			return false;
		}
	}
}
