/*
 * Gives the page master name for a repeatable page master reference, which is the master_reference
 * property value in every state. Name requests only stage the next state, advancePageSequence
 * commits it, and reset goes back to before_first_call.
 */
namespace ibex4.formattingobjects{
	using System;
	using ibex4.constants;
	using ibex4.properties;
	using ibex4.renderer;

	class FORepeatablePageMasterReference : PageMasterWithMaximumRepeats{
		public eRepeatablePageMasterStates _state = eRepeatablePageMasterStates.before_first_call;
		public eRepeatablePageMasterStates _nextState = eRepeatablePageMasterStates.before_first_call;

		public FORepeatablePageMasterReference(RenderingContext rc) : base(rc){}

		public override void reset(){
			_state = eRepeatablePageMasterStates.before_first_call;
			base.reset();
		}
		public override String getCurrentSimplePageMasterName(StateSummary stateSummary){
			// Every call counts as a new page in the summary, before the state is checked.
			stateSummary.updateForNewPageCreation();
			switch(_state){
				case eRepeatablePageMasterStates.before_first_call:
					_nextState = eRepeatablePageMasterStates.running;
					return get(J.master_reference).getString(this);
				case eRepeatablePageMasterStates.running:
					break;
			}
			_nextState = eRepeatablePageMasterStates.running;
			return get(J.master_reference).getString(this);
		}
		public override void advancePageSequence(){
			_state = _nextState;
			base.advancePageSequence();
		}
		public override void getAllSinglePageMasterNames(ExtendedList<object> names){
			// Adds the specified text with its units, not the resolved name.
			names.push_back(get(J.master_reference).getSpecifiedWithUnits());
		}
	}
}
