/*
 * Base for subsequences limited by maximum-repeats: each advancePageSequence counts one page, and
 * reset zeroes the count.
 */
namespace ibex4.formattingobjects{
	using ibex4.properties;
	using ibex4.logical;
	using ibex4.renderer;

	abstract class PageMasterWithMaximumRepeats : Subsequence{

		private int _pages_done;

		public PageMasterWithMaximumRepeats(RenderingContext rc) : base(rc){}

		public override bool getIsCompleted(StateSummary stateSummary){
			if(GetHasProperty(J.maximum_repeats)){
				Property maximum_repeats_property = this.get(J.maximum_repeats);
				// Completed once the pages done reach the limit, e.g. maximum-repeats 3 after
				// three advances. Without the property it never completes.
				if( !(_pages_done < maximum_repeats_property.getInteger(this))){
					return true;
				}
			}
			return false; 
		}
		public override void advancePageSequence(){
			_pages_done ++;
		}
		public override void reset(){
			_pages_done = 0;
		}

	}
}
