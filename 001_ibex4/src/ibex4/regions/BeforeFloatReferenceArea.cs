/*
 * Keeps a before-float area's block-progression size equal to the sum of its span areas' sizes.
 */
namespace ibex4.regions
{
    internal class BeforeFloatReferenceArea : SubRegion
    {
        public BeforeFloatReferenceArea(renderer.RenderingContext rc) : base(rc) { }


        public override void recalcOwnBPDAfterLockCheck(renderer.RenderingContext rc)
        {
            int test = 0;
            if (!empty())
            {
                foreach (SpanReferenceArea srag in m_span_reference_areas)
                {
                    test += srag.allocation_block_progression_dimension;
                }
            }

            // Allocation and content sizes both take the sum; with no span areas, both become
            // zero.
            allocation_block_progression_dimension = content_block_progression_dimension = test;
        }
    }
}
