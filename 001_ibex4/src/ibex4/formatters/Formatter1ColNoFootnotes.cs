/*
 * Lays out block-level content into one column of a region's main, before-float or footnote
 * reference area, and can also pick and apply a page cut. Each entry point pushes its reference
 * area. FormatWithSubregionOnStack then adds a span and a normal-flow area, and FormatScoreCutImpl
 * formats, generates candidate splits, chooses one and splits the blocks. The pushed areas are
 * popped in reverse order. Candidate splits collect in m_solution_set, which callers such as
 * Formatter1ColFootnotes read and clear through getSolutionSet.
 */
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.layout;
using ibex4.regions;
using ibex4.logging;
namespace ibex4.formatters
{
internal class Formatter1ColNoFootnotes
{
    protected int _master_region_b_p_d;
    protected FormatHelper m_helper;
    /// <summary>
    /// getSolutionSet returns this same list, so callers see and change the formatter's own
    /// candidates.
    /// </summary>
    private ExtendedList<Solution> m_solution_set = new ExtendedList<Solution>();
    public Formatter1ColNoFootnotes(int master_region_b_p_d)
    {
        _master_region_b_p_d = master_region_b_p_d;
        m_helper = new FormatHelper();
    }
	public ExtendedList<Solution> getSolutionSet()
	{return m_solution_set;}

	/// <summary>
	/// Only this entry point asks for solutions, so the main area is the only one where a cut is
	/// chosen and applied.
	/// </summary>
	public FormattingResult FormatMainReferenceArea(ibex4.renderer.RenderingContext rc, FORegion region,
        AreaStack stack, ExtendedList<BlockLevelNode> blocks,
        int available_b_p_d, Spacing spacing, ExtendedList<object> overflow, int current_column_number)
	{
        stack.push(region.getMainReferenceArea());
        bool at_top_of_page = true;
        bool at_top_of_column = true;
        int sra_number = 0;
        FormattingResult results = FormatWithSubregionOnStack(rc, region, stack, blocks, available_b_p_d, spacing, overflow, true, 
        	at_top_of_page, at_top_of_column, sra_number, current_column_number, false);
        stack.pop();
        return results;
	}
	public void formatBeforeFloatReferenceArea(ibex4.renderer.RenderingContext rc, FORegion region,
        AreaStack stack, ExtendedList<BlockLevelNode> blocks,
        int availableInBlockProgressionDimension, Spacing spacing, ExtendedList<object> overflow, int current_column_number)
	{
		// Passes do_solutions as false, so the content is formatted but no split is chosen or
		// applied.
		stack.push(region.getBeforeFloatReferenceArea());
        bool at_top_of_page = true;
        bool at_top_of_column = true;
        int sra_number = 0;
        FormatWithSubregionOnStack(rc, region, stack, blocks, availableInBlockProgressionDimension, spacing, overflow, false, 
        	at_top_of_page, at_top_of_column, sra_number, current_column_number, false);
        stack.pop();
	}
	public void formatFootnoteReferenceArea(ibex4.renderer.RenderingContext rc, FORegion region,
        AreaStack stack, ExtendedList<BlockLevelNode> blocks,
        int availableInBlockProgressionDimension, Spacing spacing, ExtendedList<object> overflow)
	{
        stack.push(region.getFootnoteReferenceArea());
        bool at_top_of_page = true;
        bool at_top_of_column = true;
        int sra_number = 0;
        // The footnote area is always formatted as column zero.
        int current_column_number = 0;
        FormatWithSubregionOnStack(rc, region, stack, blocks, availableInBlockProgressionDimension, spacing, overflow, false,
        	at_top_of_page, at_top_of_column, sra_number, current_column_number, false);
        stack.pop();
	}
	/// <summary>
	/// Pushes a span area covering all columns and its first normal-flow area, formats inside them,
	/// then pops both so the stack is as it was on entry.
	/// </summary>
	private FormattingResult FormatWithSubregionOnStack(ibex4.renderer.RenderingContext rc, FORegion region, 
        AreaStack stack, ExtendedList<BlockLevelNode> blocks,
        int available_b_p_d, Spacing spacing, ExtendedList<object> overflow, bool do_solutions, 
        bool at_top_of_page, bool at_top_of_column, int sra_number, int current_column_number, bool ignore_keeps)
    {
        SpanReferenceArea sra = (SpanReferenceArea)m_helper.createSRA_All(rc, stack);
        stack.push(sra);
        NormalFlowReferenceArea nra = (NormalFlowReferenceArea)m_helper.createNRA(rc, stack, 0); // reallocates spacing
        stack.push(nra);
        FormattingResult results = FormatScoreCut(rc, region, stack, blocks,
            available_b_p_d,
            spacing,
            overflow, do_solutions, at_top_of_page, at_top_of_column, sra_number, current_column_number, false);
        stack.pop();
        stack.pop();
        return results;
    }
	/// <summary>
	/// Formats and then cuts: the best split is applied to blocks, and the remainder is moved to
	/// overflow.
	/// </summary>
	public FormattingResult FormatScoreCut(
        ibex4.renderer.RenderingContext rc,
        FORegion working_region,
        AreaStack stack,
        ExtendedList<BlockLevelNode> blocks,
        int available_b_p_d,
        Spacing spacing,
        ExtendedList<object> overflow, bool do_solutions, bool at_top_of_page, bool at_top_of_column, 
        int sra_number, int current_column_number, bool ignore_keeps)
    {
    	return FormatScoreCutImpl(rc, working_region, stack, blocks,
            available_b_p_d,
            spacing, 
            overflow, do_solutions, true, at_top_of_page, at_top_of_column, sra_number, current_column_number, ignore_keeps);
    }
	/// <summary>
	/// Formats and scores without cutting, leaving the blocks whole and the candidates in
	/// m_solution_set for the caller; keeps are honoured.
	/// </summary>
	public FormattingResult FormatScoreNocut(
        ibex4.renderer.RenderingContext rc,
        FORegion working_region,
        AreaStack stack,
        ExtendedList<BlockLevelNode> blocks,
        int available_b_p_d,
        Spacing spacing,
        ExtendedList<object> overflow, bool do_solutions, bool at_top_of_page, bool at_top_of_column, 
        int sra_number, int current_column_number)
    {
    	return FormatScoreCutImpl(rc, working_region, stack, blocks,
            available_b_p_d,
            spacing, 
            overflow, do_solutions, false, at_top_of_page, at_top_of_column, sra_number, current_column_number, false);
    }
	public FormattingResult FormatScoreCutImpl(
        ibex4.renderer.RenderingContext rc,
        FORegion region,
        AreaStack stack,
        ExtendedList<BlockLevelNode> blocks,
        int available_b_p_d,
        Spacing spacing,
        ExtendedList<object> overflow, bool do_solutions,
        bool do_cut, bool at_top_of_page, bool at_top_of_column, 
        int sra_number, int current_column_number, bool ignore_keeps)
    {
        // Step 1 lays out the blocks; if that marks the layout as failed, no solutions are
        // generated.
        FormattingResult results = m_helper.Step1_Format(rc, stack, blocks, available_b_p_d, spacing, sra_number, current_column_number);
        
        if (rc.LayoutHasFailed)
        	return results;
        if (do_solutions)
        {
            // Step 2 adds candidate splits for the available height to m_solution_set.
            m_helper.Step2_GenerateSolutions(rc, stack, available_b_p_d, m_solution_set, at_top_of_page, at_top_of_column, current_column_number, ignore_keeps);
            Solution best_solution = m_helper.chooseBestSolutionInTree(rc, _master_region_b_p_d, region, m_solution_set, results, true);
            if (do_cut)
            {
                // Fallback when no usable split exists: if the settings stop on failure and the
                // content overflowed, the layout is marked failed. Splits are then regenerated
                // with keeps ignored and ten times the height (500 becomes 5000), and the last
                // split is taken.
                if (best_solution == null || best_solution.accept_nothing)
                {
                    if (rc.Settings.StopWhenLayoutFails)
                    {
                        if (results.overflow)
                        {
                            rc.LayoutHasFailed = true;
                            int bloated_multiplier = 10;
                            ignore_keeps = true;
                            this.m_solution_set.clear();
                            this.m_helper.Step2_GenerateSolutions(rc, stack, bloated_multiplier * available_b_p_d, m_solution_set, at_top_of_page, at_top_of_column, current_column_number, ignore_keeps);
                            best_solution = m_helper.chooseLast(rc, _master_region_b_p_d, region, m_solution_set, results, true);
                            // Both flags are cleared so the caller does not treat this result as
                            // an overflow or as empty.
                            results.no_content = false;
                            results.overflow = false;
                        }
                    }
                }
            }

            if (do_cut)
            {
                // The cut trims the chosen split, moves what follows into overflow and reports the
                // split's lowest break type and keep-with-next count.
                m_helper.trim(best_solution);
                m_helper.splitAtBestSolution(rc, stack, overflow, best_solution, blocks, current_column_number);
                results.terminating_break_type = best_solution.getLowestBreakType();
                results.keep_with_next_blocks_count = best_solution.keep_with_next_blocks_count;
            }
        }
        return results;
    }
}
}
