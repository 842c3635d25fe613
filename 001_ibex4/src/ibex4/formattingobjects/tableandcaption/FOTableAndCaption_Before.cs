/*
 * Table-and-caption layout with the caption placed above the table. Positioning stacks the caption
 * and then the table in the block direction. Splitting and partial solutions are delegated to
 * SolutionHelper through an adaptor that lists the caption before the table. Automatic sizing data
 * comes from the table alone.
 */
namespace ibex4.formattingobjects.tableandcaption{
	using ibex4.logical;
	using ibex4.properties;
	using ibex4.exceptions;
	using ibex4.renderer;
	using ibex4.regions;
	using ibex4.formattingobjects.tables;
	using ibex4.utils;
	using ibex4.collections;
	using ibex4.layout;
	using ibex4.utils.columnwidthcalcs;

	sealed class FOTableAndCaption_Before : FOTableAndCaption_Vertical{

		public FOTableAndCaption_Before(RenderingContext rc) : base(rc){
		}
		
		public override bool positionChildElementsImpl(RenderingContext rc, AreaStack stack,
                                                      int bpd_limit,
                                                      bool discardOverflow,
                                                      Spacing spacing,
                                                      int current_column_number_zerobased)
		{
			// Running block-direction offset, passed by value to each positionTableOrCaption call
			// as that child's starting position.
			int bpd = 0;			
			if(m_caption != null){
				positionTableOrCaption(rc, m_caption, stack, bpd_limit, discardOverflow, spacing, bpd, current_column_number_zerobased);
				// Example: a caption of height 12000 with 2000 space before and 1000 after puts
				// the table at offset 15000. Without a caption, the table starts at 0.
				bpd += m_caption.allocation_block_progression_dimension + m_caption.space_before + m_caption.space_after;
			}

			if(m_table != null){
				positionTableOrCaption(rc, m_table, stack, bpd_limit, discardOverflow, spacing, bpd, current_column_number_zerobased);
			}
			
			// The element's own block size is recomputed after both children are placed, and the
			// method returns true in every case.
			recalculateOwnBlockProgressionDimension(rc);
			
			return true;
		}

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number){
			SolutionHelperAdaptor helperadaptor = new SolutionHelperAdaptor_FOTableAndCaption_Before(this);
			
			SolutionHelper sh = new SolutionHelper();			
			sh.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, helperadaptor, current_column_number);
		}
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, ibex4.regions.FORegion region, ibex4.layout.Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number)
		{
			//all of this metadata gets created here rather than passed in
			//because it needs stuff that BlockLevelNode class doesnt have concept of
			
			SolutionHelperAdaptor helperadaptor = new SolutionHelperAdaptor_FOTableAndCaption_Before(this);
			
			SolutionHelper sh = new SolutionHelper();
			return sh.splitForVerticalLayout(rc, stack, region, best, helperadaptor, regionUnpositionedBlocks, current_column_number);
		}
		
		/// <summary>
		/// Returns null when there is no table, so a lone caption supplies no auto data.
		/// </summary>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth){
			if(m_table != null){
				return m_table.getCalculateAutoData(rc, depth); 
			}
			return null;
		}
	}
}
