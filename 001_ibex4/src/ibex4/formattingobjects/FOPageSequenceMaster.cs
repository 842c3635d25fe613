/*
 * Chooses the simple page master for each new page by walking an ordered list of subsequences. For
 * each page, getCurrentSimplePageMasterName records the page facts in a shared StateSummary,
 * switches to the next subsequence once the current one reports completion, and asks that
 * subsequence for a name. advancePageSequence then commits the pending state and counts the page
 * in the subsequence. When the subsequences run out, the previous name is returned again.
 */
namespace ibex4.formattingobjects{
	using System;
	using ibex4.renderer;
	using ibex4.constants;
	using ibex4.exceptions;
	using ibex4.logging;
	using ibex4.collections;

	class FOPageSequenceMaster : AbstractPageMaster{

		/// <summary>
		/// _state changes only in three places: in advancePageSequence, which copies _nextState; in
		/// reset; and directly to error when the subsequences run out.
		/// </summary>
		eRepeatablePageMasterStates _state;
		eRepeatablePageMasterStates _nextState;

		Subsequence _currentSequence = null;
		Subsequence _lastSequence = null;
		String _lastName = null;

		System.Collections.IEnumerator _iterator;

		StateSummary _stateSummary = new StateSummary();

		ExtendedList<object> _subsequences = new ExtendedList<object>();

		public FOPageSequenceMaster(RenderingContext rc, String name): base(rc, name){
			reset();
		}
		public override String getCurrentSimplePageMasterName(int logicalPageNumber, bool forcingBlankPage, bool forcingLastPage){

			_stateSummary.setLogicalPageNumber(logicalPageNumber);
			_stateSummary.setIsBlankPage(forcingBlankPage);

			// The last-page flag is set only when the page is both a forced blank and forced last;
			// reset is what clears it again.
			if(forcingBlankPage & forcingLastPage){
				_stateSummary.setIsLastPageInSequence(true);
			}

			if(_subsequences.Count == 0){
				throw new IbexException("page-sequence-master has no sub-sequences");
			}

			switch(_state){
				// First call after reset: starts a fresh enumerator at the first subsequence. The
				// state moves to running only when advancePageSequence applies _nextState.
				case eRepeatablePageMasterStates.before_first_call:
					_iterator = _subsequences.GetEnumerator();
					_iterator.MoveNext();
					_currentSequence = (Subsequence)_iterator.Current;
					_nextState = eRepeatablePageMasterStates.running;
					break;
				case eRepeatablePageMasterStates.running:
					// Trace with a single-page-master-reference A followed by alternatives B with
					// maximum-repeats 2. Call 1 returns A's master; after the advance, A is
					// completed, so call 2 moves to B. Calls 2 and 3 use B's matching alternative.
					// Call 4 finds B completed with nothing left, so it logs, enters error and
					// returns the name from call 3.
					if( _currentSequence.getIsCompleted(_stateSummary)){
						if(_iterator.MoveNext()){
							_currentSequence = (Subsequence) _iterator.Current;
						}else{
							Logger.getLogger().severe("Ran out of subsequences in  page-sequence-master '" 
								+ getName() + "'"  );
							_state = eRepeatablePageMasterStates.error;
						}
					}
					break;
				case eRepeatablePageMasterStates.error:
					return _lastName;
				default:
					Logger.getLogger().severe("Unknown state in getCurrentSimplePageMaster()");
					_currentSequence = _lastSequence;
					break;
			}

			if(_currentSequence != null){
				_lastSequence = _currentSequence;
			}

			if(_currentSequence == null){
				_currentSequence = _lastSequence;
			}
			if(_currentSequence == null){
				return _lastName;
			}
			if(_currentSequence.getIsCompleted(_stateSummary)){
				return _lastName;
			}
			String name = _currentSequence.getCurrentSimplePageMasterName(_stateSummary);
			_lastName = name;
			return name;
		}

		/// <summary>
		/// Must follow a getCurrentSimplePageMasterName call, since _currentSequence stays null
		/// until the first such call sets it.
		/// </summary>
		public override void advancePageSequence(){
			_state = _nextState;
			_currentSequence.advancePageSequence();
		}

		public override void reset(){
			_state = eRepeatablePageMasterStates.before_first_call;
			foreach(Subsequence ss in _subsequences){
				ss.reset();
			}
			_stateSummary.setIsFirstPageInSequence(true);
			_stateSummary.setIsLastPageInSequence(false);
			_stateSummary.setIsBlankPage(false);
		}

		public void addSubsequence(Subsequence sub_sequence){
			if(sub_sequence != null){
				_subsequences.push_back(sub_sequence);

				sub_sequence.setContainer(this);
			}
		}
		
		public override ExtendedList<object> getAllSinglePageMasterNames(){
	
			ExtendedList<object> names = new ExtendedList<object>();

			if(!ExtendedList<object>.empty(_subsequences)){
				foreach(Subsequence ss in _subsequences){
					ss.getAllSinglePageMasterNames(names);
				}
			}

			return names;
		}

		public String getNameOfPagePositionLastLayout(bool nowOnFirstPage){
			if(ExtendedList<object>.empty(_subsequences)){
				return null;
			}

			// Once layout has started, only the current subsequence is consulted. Before the first
			// call, every alternatives subsequence is searched in order.
			if(_currentSequence != null){
				if( _currentSequence is FORepeatablePageMasterAlternatives){
					FORepeatablePageMasterAlternatives alt = (FORepeatablePageMasterAlternatives) _currentSequence;
					String name = alt.getNameOfPagePositionLastLayout(nowOnFirstPage);
					if(name != null){
						return name;
					}
				}
				return null;
			}
		
			foreach(Subsequence ss in _subsequences){
				if(ss is FORepeatablePageMasterAlternatives){
					FORepeatablePageMasterAlternatives alt = (FORepeatablePageMasterAlternatives) ss;
					String name = alt.getNameOfPagePositionLastLayout(nowOnFirstPage);
					if(name != null){
						return name;
					}
				}
			}
			return null;
		}

		public String getNameOfPagePositionOnlyLayout(){
			
			if(ExtendedList<object>.empty(_subsequences)){
				return null;
			}

			foreach(Subsequence ss in _subsequences){
				if(ss is FORepeatablePageMasterAlternatives){
					FORepeatablePageMasterAlternatives alt = (FORepeatablePageMasterAlternatives) ss;
					String name = alt.getNameOfPagePositionOnlyLayout();
					if(name != null){
						return name;
					}
				}
			}

			return null;
		}

	}
}
