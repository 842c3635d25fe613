using System;
using ibex4.collections;
using ibex4.constants;
using ibex4.utils;
using ibex4.properties.generated;
using ibex4.properties.compound;
using ibex4.properties;
using ibex4.layout;
using ibex4.logical;
using ibex4.renderer;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.exceptions;
using ibex4.regions;
using ibex4.logging;



namespace ibex4.formattingobjects
{
	/// <summary>
	///  This fo generates a block of areas for contained block level fos.
	///  Block containers may also be positioned absolutely or fixed, in which
	///  case they are taken out of the normal flow.
	/// </summary>
	
	internal class FOBlockContainer : BlockWithBlockLevelChildren, AReferenceArea, System.ICloneable, SupportsPartialSolutions, SupportsOverflowReporting, IPDFWritable {
		
		/// <summary>
		/// Construction only passes the rendering context to the base; all block-container
		/// behaviour comes from the overrides below.
		/// </summary>
		public FOBlockContainer(RenderingContext rc) : base(rc) {}
		
		public override object Clone() {
			FOBlockContainer fo= (FOBlockContainer) base.Clone();
			return fo;
		}

		/// <summary>
		///  Creates partial solutions for the block level children,
		///  laid out vertically.
		/// </summary>

		public override void getPartialSolutionsImpl(RenderingContext rc, AreaStack stack, Solution sol, GetAreaContext context, int current_column_number) {

			// Children of a block container stack vertically, so partial solutions come from the
			// shared vertical-layout helper, driven through an adaptor that wraps this container.
			SolutionHelperAdaptor adaptor= new SolutionHelperAdaptor_FOBlockContainer(this);
			SolutionHelper helper= new SolutionHelper();
			helper.createPartialSolutionsForVerticalLayout(rc, stack, sol, context, adaptor, current_column_number);
		}

		/// <summary>
		/// Blocks flow vertically. Call layout specific abstract version.
		/// </summary>
		public override BlockLevelNode splitImpl(RenderingContext rc, AreaStack stack, FORegion region, Solution best, ExtendedList<object> regionUnpositionedBlocks, int current_column_number) {
			// Uses the same adaptor type as getPartialSolutionsImpl, so splitting and solution
			// building see this container the same way.
			SolutionHelperAdaptor adaptor = new SolutionHelperAdaptor_FOBlockContainer(this);
			SolutionHelper helper = new SolutionHelper();
			BlockLevelNode bln = helper.splitForVerticalLayout(rc, stack, region, best, adaptor, regionUnpositionedBlocks, current_column_number);
			return bln;


		}
		
		/// <summary>
		///  don't recalc if the container is rotated by 90 or 270 degrees.
		/// </summary>
		
		public override void recalcOwnBPDAfterLockCheck(RenderingContext rc) {
			// A quarter turn swaps which extent runs along the block direction, so the inherited
			// recalculation is skipped for 90 and 270 degrees.
			if (getRotationDegrees(90, 270)) {
					// leave the 'space consumption' as 0x0.
			} else {
				base.recalcOwnBPDAfterLockCheck(rc);
			}
		}

		/// <summary>
		/// Get the thing that knows how to write object to PDF.
		/// </summary>
		/// <returns></returns>
		public override IPDFWriter getWriter() {
			return new PDFBlockContainerWriter();
		}

		
		public override bool getBDPCanBeRecalculated() {
			// Only a container positioned with yes_absolutely keeps its BPD fixed; every other
			// positioning value allows it to be recalculated.
			return !(getAbsolutelyPositioned()==ePositionedByUser.yes_absolutely);
		}

		
		/// <summary>
		///  Position in coordinates relative to the nearest containing block.
		/// </summary>
		
		private void positionAbsolutely(RenderingContext rc, AreaStack stack) {
			
			// "Area specified for fixed is absolutely positioned in same
			//  coord space as absolute ( nearest containing block). ...
			//  (these areas are not associated with any column)
			//  -section 7.10"
			
			// specified meaning raw language value.
			String type = (get(Ids.ABSOLUTE_POSITION)).getSpecifiedWithUnits();
			
			// The raw specified value is compared, so only the exact keywords "absolute" and
			// "fixed" lead to positioning; any other value leaves the container untouched.
			if ("absolute".Equals(type)) {
				
				AbstractPositioner.positionAbsolute(stack, this, false, true);
				
				// don't need to do anything more. this fo won't be allocated to any column so it
				// will be ignored by the layout mechanism once renderer has returned.
				} else if ("fixed".Equals(type)) {
				
				AbstractPositioner.positionFixed(rc, stack, this);
				// don't need to do anything more. this fo won't be allocated to any column so it
				// will be ignored by the layout mechanism once renderer has returned.
			}
		}
		
		/**
		 *  If the object was positioned by the user, by either absolute or fixed
		 *  type settings then we need to detect that and handle special cases.
		 */
		
		public void placeBlockPositionedByUser(RenderingContext rc, AreaStack stack)
		{
			// Containers that stay in the normal flow return here and are laid out like any other
			// block.
			if (!getIsAbsolutelyPositioned()) {
				// we don't change anything. Just leave it in the flow and
				// it will be layed out as normal. It has no special attributes.

				return;
			}
			
			// it is absolutely positioned.
			
			ePositionedByUser type= getAbsolutelyPositioned();
			
			// Only the yes_absolutely case is positioned here; any other value of the enum falls
			// through with no change.
			if (type==ePositionedByUser.yes_absolutely) {
				positionAbsolutely(rc, stack);
			}
		}
		
		/**
		 *  Put an absolutely positioned block container onto the
		 *  raw container page even though it wasn't asked for in 
		 *  the register area stage.
		 */
		
		public void placeBlockNotPositionedByUserButRotated(RenderingContext rc, AreaStack stack) {
			// With no reference-orientation property the container stays in the flow.
			if (GetHasProperty(Ids.REFERENCE_ORIENTATION)){
				String reltype = (get(Ids.REFERENCE_ORIENTATION)).getSpecifiedWithUnits();
				
				// Any specified value other than the literal "0", such as "90" or "180", takes the
				// container out of the flow and positions it absolutely.
				if (!"0".Equals(reltype)) {
					AbstractPositioner.positionAbsolute(stack, this, false, false);
				}
				
			}
		}
				
		
		/**
		 *  If there is a block progression dimension limit and the
		 *  flowing content goes beyond it, act on the overflow property.
		 */
		 
		public void checkOverflowAndReport() {
			
			int limit = getBlockProgressionDimensionLimit();
			// int.MaxValue means no BPD limit, so no overflow check is made.
			if (limit==int.MaxValue) {
				// don't check it.
			} else {
				if (ExtendedList<BlockLevelNode>.empty(m_children)) return;
				
				// how big the content should be (less what's absolutely positioned).
				ExtendedList<BlockLevelNode> flowChildren= m_children.subset(Selectors.selectorExcludingAbsolultelyPositionBlockContainers);
				
				// Absolutely positioned children do not add to the flowing content, so a container
				// holding only those cannot overflow.
				if (flowChildren==null || flowChildren.empty()) return;
				
				// The last flow child is taken as the lowest one, so its top offset plus its BPD
				// is the content extent; e.g. offset 8000 plus BPD 4000 gives 12000, which
				// overflows a 10000 allocation.
				ObjectWithAttributes last=(ObjectWithAttributes)flowChildren.last_untyped();
				
				// how big it is
				int contentSize=last.allocation_offset_top_edge + last.allocation_block_progression_dimension;
				
				if (contentSize > allocation_block_progression_dimension) {
					// we're overflowing
					
					String overflow = (get(Ids.OVERFLOW)).getSpecifiedWithUnits();
					
					if ("hidden".Equals(overflow)) {
						int contentExtent=allocation_block_progression_dimension-content_block_progression_dimension;
					} else if ("error-if-overflow".Equals(overflow)) {
						// console message.
						// "Error" just means an error message on the console. It doesn't
						// mean the same things as it meant for 'keep'!
						int footerLength=allocation_block_progression_dimension-content_block_progression_dimension;
						// too big - cut down to limit.
						allocation_block_progression_dimension=limit;
						// then re-add 
						content_block_progression_dimension=allocation_block_progression_dimension-footerLength;
						
						// By this point the allocation has been cut to the limit and the gap
						// between allocation and content BPD kept; e.g. allocation 12000, content
						// 11000 and limit 10000 give allocation 10000 and content 9000.
						Logger.getLogger().info("block-container at line "+getXMLLocation()+" content has overflowed");
					}
				}
			}
		}
	
		public override void postBPDCalculation() {
			if (getIsAbsolutelyPositioned()) return;	// absolutely positioned always starts from top
			// Only 180 degrees is corrected below; other non-zero angles keep the position the
			// parent computed.
			int rotationDegrees = getRotationDegreesChecked();
			
			// reset the position since it had been wrongly calculated
			// by the parent since it is rotated.
			if (rotationDegrees==0) {
				return;
			} else if (rotationDegrees==180) {
				// Turned upside down, the content origin moves to the opposite block edge; e.g. a
				// content BPD of 5000 gives an origin y offset of 5000.
				content_origin_offset_y=content_block_progression_dimension;
			}
		}
		
		/// <summary>
		/// Always true, so a height property is honoured on block containers.
		/// </summary>
		public override bool getHeightPropertyAppliesToThisElement() {
			return true;
		}
	}  
	  
  
}
