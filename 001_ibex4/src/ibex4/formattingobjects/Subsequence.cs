/*
 * Abstract step of a page-sequence master. The master calls getIsCompleted,
 * getCurrentSimplePageMasterName, advancePageSequence and reset on each subsequence, and sets
 * itself as container when the subsequence is added.
 */
namespace ibex4.formattingobjects{
	using System;
	using ibex4.renderer;

	abstract class Subsequence : FormattingObject{

		private FOPageSequenceMaster _container;

		public Subsequence(RenderingContext rc) : base(rc){}

		internal void setContainer(FOPageSequenceMaster containingPageSequenceMaster){
			_container = containingPageSequenceMaster;
		}

		/// <summary>
		/// Requires setContainer to have been called first.
		/// </summary>
		public string getParentName(){
			return _container.getName();
		}

		public abstract String getCurrentSimplePageMasterName(StateSummary stateSummary);
		public abstract bool getIsCompleted(StateSummary stateSummary);
		public abstract void reset();
		public abstract void advancePageSequence();
		public abstract void getAllSinglePageMasterNames(ExtendedList<object> names);
	}
}
