/*
 * A repeatable set of conditional page master references, tried in the order they were added. The
 * first reference whose conditions match the shared StateSummary supplies the master name, and the
 * maximum-repeats limit comes from the base class. Helper lookups find the master for
 * page-position last or only.
 */
namespace ibex4.formattingobjects{
	using System;
	using ibex4.logging;
	using ibex4.collections;
	using ibex4.properties;
	using ibex4.renderer;
	using ibex4.logical;

	class FORepeatablePageMasterAlternatives : PageMasterWithMaximumRepeats{

		private ExtendedList<object> _alternatives = new ExtendedList<object>();
		    
		public FORepeatablePageMasterAlternatives(RenderingContext rc) : base(rc){}

		public override String getCurrentSimplePageMasterName(StateSummary stateSummary){
			String name = null;
			// First pass with false; if nothing matches, a second pass with true is tried. The
			// name stays null only when both passes fail.
			foreach(ConditionalPageMasterReference alt in _alternatives){
				if( alt.matches( stateSummary, false)){
					name = ((ObjectWithAttributes)alt).get(J.master_reference).getString((ObjectWithAttributes)alt) ;
					break;
				}
			}

			if(name == null ){
				if( stateSummary.isFirstPageInPageSequence()){
					Logger.getLogger().warning("Error in fo:repeatable-page-master-alternatives, no fo:conditional-page-master-reference matches for first page");
				}
				foreach(ConditionalPageMasterReference alt in _alternatives){
					if(  alt.matches(stateSummary, true) ){
						name = ((ObjectWithAttributes)alt ).get(J.master_reference).getString((ObjectWithAttributes)alt);
						break;
					}
				}
			}
			// Runs whether or not a name was found, so the summary advances for every page that is
			// requested.
			stateSummary.updateForNewPageCreation();
			
			return name;
		}

		internal void add(ConditionalPageMasterReference alt){
			_alternatives.push_back(alt);
		}

		public String getNameOfPagePositionLastLayout(bool now_on_first_page){
			if(ExtendedList<object>.empty(_alternatives)){
				return null;
			}
			// Order matters: meeting a first entry (when on the first page) or an any entry before
			// a last entry ends the search with null. Example: [first, last] gives null on the
			// first page and the last entry's master otherwise.
			foreach(ConditionalPageMasterReference alt in _alternatives){
				String pagePosition = alt.get(J.page_position).getString(alt);
				if("last".Equals(pagePosition) ){
					String name = alt.get(J.master_reference).getString(alt);
					return name;
				}
				if(now_on_first_page && "first".Equals(pagePosition) ){
					return null;
				}
				if("any".Equals(pagePosition) ){
					return null;
				}
			}
			return null;
		}

		public String getNameOfPagePositionOnlyLayout(){
			if(ExtendedList<object>.empty(_alternatives)){
				return null;
			}
			foreach(ConditionalPageMasterReference alt in _alternatives){
				String pagePosition = alt.get(J.page_position).getString(alt);
				if("only".Equals(pagePosition) ){
					String name = alt.get(J.master_reference).getString(alt);
					return name;
				}
			}

			return null;
		}
		public override void getAllSinglePageMasterNames(ExtendedList<object> names){
	
			if(! ExtendedList<object>.empty(_alternatives)){
				foreach(ConditionalPageMasterReference ss in _alternatives){
					String name = (ss).get(J.master_reference).getString(ss);
					names.push_back(name);
				}
			}
		}
	}
}
