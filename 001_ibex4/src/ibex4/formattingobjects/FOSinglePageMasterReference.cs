/*
 * Subsequence that supplies exactly one page. The first request returns its master-reference; once
 * advancePageSequence applies the pending state, it reports completed.
 */
namespace ibex4.formattingobjects{
	using System;
	using ibex4.constants;
	using ibex4.exceptions;
	using ibex4.logical;
	using ibex4.renderer;

	class FOSinglePageMasterReference : Subsequence{
		public eRepeatablePageMasterStates _state = eRepeatablePageMasterStates.before_first_call;
		public eRepeatablePageMasterStates _nextState = eRepeatablePageMasterStates.before_first_call;

		public FOSinglePageMasterReference(RenderingContext rc) : base(rc){}

		/// <summary>
		/// Only _state is rewound; _nextState keeps its value until the next request sets it.
		/// </summary>
		public override void reset(){
			_state = eRepeatablePageMasterStates.before_first_call;
		}
		public override bool getIsCompleted(StateSummary stateSummary){
			if(_state == eRepeatablePageMasterStates.completed){
				return true;
			}
			return false;
		}
		public override String getCurrentSimplePageMasterName(StateSummary stateSummary){
			stateSummary.updateForNewPageCreation();
			switch(_state){
				case eRepeatablePageMasterStates.before_first_call:
					_nextState = eRepeatablePageMasterStates.completed;
					return get(J.master_reference).getString((ObjectWithAttributes)this);
			}
			// Reached once advancePageSequence has moved _state away from before_first_call; a
			// reset is needed before it can supply a page again.
			throw new IbexException("SinglePageMasterReference::getCurrentSimplePageMasterName called more than once");	
		}
		public override void advancePageSequence(){
			_state = _nextState;
		}

		public override void getAllSinglePageMasterNames(ExtendedList<object> names){
			// Adds the specified value of master-reference rather than its string form.
			names.push_back(get(J.master_reference).getSpecifiedWithUnits());
		}
	}
}
