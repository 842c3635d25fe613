using System;

using ibex4;
using ibex4.collections;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.hyperobjects;
using ibex4.interfaces;

namespace ibex4.layout
{
	class LayoutManager
	{
		/// <summary>
		/// Raw property ids passed to get() and GetHasProperty. PR_CONDITIONAL and PR_LENGTH select
		/// components of the width property.
		/// </summary>
		private const short PR_WIDTH = 101;
		private const short PR_CLEAR = 129;
		private const short PR_FLOAT = 131;
		private const int PR_LENGTH = 285;
		private const int PR_CONDITIONAL = 287;

		#region Positioning

		/// <summary>
		/// Sets the offsets of block within the AreaStack.  The offsets are stored directly within the child block.
		/// </summary>
		/// <param name="rc">The rendering context (needed for line layout).</param>
		/// <param name="stack">The AreaStack to update.</param>
		/// <param name="block">The block to position.</param>
		/// <param name="cumulativeBlockProgressionDimension">The amount already used up.</param>
		public static void PositionChildBlock(
			RenderingContext rc,
			AreaStack stack,
			BlockLevelNode block,
			int cumulativeBlockProgressionDimension,
			int current_column_number_zerobased
		)
		{
			FORegion containingRegion = stack.getRegion();

			// Blocks in the normal flow are positioned statically, and block containers among them
			// then get their rotation handled. For an absolutely positioned block, only a block
			// container is positioned here.
			if (!block.getIsAbsolutelyPositioned())
			{
				StaticPositionChildBlockImpl(rc, stack, block, cumulativeBlockProgressionDimension, current_column_number_zerobased);

				if (block is FOBlockContainer)
				{
					FOBlockContainer fobc = (FOBlockContainer)block;
					fobc.placeBlockNotPositionedByUserButRotated(rc, stack);
				}
			}
			else
			{
				if (block is FOBlockContainer)
				{
					FOBlockContainer fobc = (FOBlockContainer)block;
					fobc.placeBlockPositionedByUser(rc, stack);
				}
			}

			//
			// Footnotes
			//
			if (block is IContainFootnotes)
			{
				IContainFootnotes footnotes = (IContainFootnotes)block;
				// Footnotes are copied to the region whether or not the block is absolutely
				// positioned.
				footnotes.copyFootnotesToFootnoteRegion(rc, containingRegion);
			}

			//
			// Floats - move down
			//
			if (!(block is FOFloatBase))
			{
				// Clearing runs first because it can move the block down. The float width check
				// below tests vertical overlap, so it must see the block's final vertical
				// position. Floats themselves skip both steps.
				moveDownPastFloatsForClear(rc, stack, block);
			}

			//
			// Floats
			//
			if (!(block is FOFloatBase))
			{
				changeWidthForFloats(rc, stack, block);
			}
		}

		//
		// moveDownPastFloatsForClear
		//
		private static void moveDownPastFloatsForClear(RenderingContext rc, AreaStack stack, ObjectWithAttributes block)
		{
			// Handle clearing.
			string clear = block.get(PR_CLEAR).getSpecifiedWithUnits();

			// "auto" means no clearing; any other value is passed on to adjustForClear.
			if ("auto".Equals(clear))
			{
				;
			}
			else
			{
				FloatHelper floatHelper = rc.getFloatHelper();

				ObjectWithAttributes referenceArea = stack.getReferenceArea();

				floatHelper.adjustForClear(rc, stack, referenceArea, clear, block);
			}
		}

		#endregion Positioning

		#region Floats

		/// <summary>
		/// returns the maximum intrusion into a block by a start float.
		/// </summary>
		/// <param name="stack">AreaStack</param>
		/// <param name="block">Block</param>
		/// <returns>int</returns>
		public static int getMaxStartIntrusion(RenderingContext rc, AreaStack stack, ObjectWithAttributes block)
		{
			// Only left side floats that overlap the block vertically count. The result is 0 when
			// there is no containing reference area or no such float. The floats come from the
			// block's own containing reference area, not from the stack's.
			int ret = 0;

			ObjectWithAttributes containingRefArea = block.getContainingReferenceArea();

			if (containingRefArea != null)
			{
				ExtendedList<object> floats = containingRefArea.getFloatsDescendantFromThisRefArea();

				if (!ExtendedList<object>.empty(floats))
				{
					foreach (ObjectWithAttributes floating in floats)
					{
						if (floating is FOFloat_Side)
						{
							FOFloat_Side floatSide = (FOFloat_Side)floating;

							bool isLeft = floatSide.getIsEffectivelyLeft(rc);

							if (isLeft)
							{
								if (floatSide.getOverlapsVertically(stack, block))
								{
									int ii = FloatHelper.intrusion(rc, stack, floatSide, block);
									if (ii > ret)
									{
										ret = ii;
									}
								}
							}
						}
					}
				}
			}

			return ret;
		}

		/// <summary>
		/// Changes the content-width of a the child block to allow for floats within it.
		/// </summary>
		/// <param name="stack">AreStack for parents (not to be affected by changes to child block).</param>
		/// <param name="block">The child block is about to be positioned.
		/// block.allocation_offset_left_edge and block.allocation_offset_top_edge macy have ben changed.
		/// block.content_ipd now contains the width available.</param>
		private static void changeWidthForFloats(RenderingContext rc, AreaStack stack, ObjectWithAttributes block)
		{
			ObjectWithAttributes referenceArea = stack.getReferenceArea();
			// With no reference area or no floats, the block keeps its width and position.
			if (referenceArea == null)
			{
				return;
			}

			ExtendedList<object> floats = referenceArea.getFloatsDescendantFromThisRefArea();
			if (ExtendedList<object>.empty(floats))
			{
				return;
			}

			int intrusion_from_start = 0;
			int intrusion_from_end = 0;

			FOFloat_Side sideFloat_start = null;
			FOFloat_Side sideFloat_end = null;

			// Keeps the largest intrusion on each side and the float causing it. On a tie, the
			// first float found is kept.
			foreach (ObjectWithAttributes floating in floats)
			{
				if (floating is FOFloat_Side)
				{
					FOFloat_Side floatSide = (FOFloat_Side)floating;

					bool isLeft = floatSide.getIsEffectivelyLeft(rc);

					if (isLeft)
					{
						if (floatSide.getOverlapsVertically(stack, block))
						{
							int ii = FloatHelper.intrusion(rc, stack, floatSide, block);
							if (ii > intrusion_from_start)
							{
								intrusion_from_start = ii;
								sideFloat_start = floatSide;
							}
						}
					}
					else
					{
						if (floatSide.getOverlapsVertically(stack, block))
						{
							int ii = FloatHelper.intrusion(rc, stack, floatSide, block);
							if (ii > intrusion_from_end)
							{
								intrusion_from_end = ii;
								sideFloat_end = floatSide;
							}
						}
					}
				}
			}

			if (intrusion_from_start == 0 && intrusion_from_end == 0)
			{
				return;
			}

			// yaa another hardwiring. 5.2.2 (page 35) says 
			//
			// "Border, padding, margins of the block are not affected, but the content is retained."
			//
			// So float="block", and start float intrudes into a block. what happens ??
			//

			string floatType = block.get(PR_FLOAT).getSpecifiedWithUnits();
			// "auto" becomes "block" for reference areas and "line" otherwise. Tables are forced
			// to "block". Only "block" changes the block; "line", "indent", "none" and unknown
			// values return unchanged.
			if ("auto".Equals(floatType))
			{
				if (block is AReferenceArea)
				{
					floatType = "block";
				}
				else
				{
					floatType = "line";
				}

			}

			if ("none".Equals(floatType))
			{
				return;
			}

			if ("line".Equals(floatType) && block is FOTable)
			{
				// There's 5.2.2 again. you mustnt wrap text around a table
				floatType = "block";
			}

			if ("line".Equals(floatType))
			{
				return;
			}

			if ("indent".Equals(floatType))
			{
				return;
			}

			if ("block".Equals(floatType))
			{
				//
				// Move block down if there's a float around.
				//


				block.invalidateIndentCaches();

				// Move block across when intrusion from start
				if (intrusion_from_start > 0)
				{
					// If the block fits, it moves right and narrows by the intrusion. For example,
					// an intrusion of 3000 on a 20000 content_ipd gives 17000 and moves the left
					// edge by 3000. Otherwise it drops to one unit below the float: a float at
					// 1000 with height 5000 and a block at 2000 give 4001, so the block starts at
					// 6001.
					if (getBlockFitsWithSideFloat(stack, referenceArea, block, intrusion_from_start))
					{
						block.allocation_offset_left_edge += intrusion_from_start;
						block.allocation_ipd -= intrusion_from_start;
						block.content_ipd -= intrusion_from_start;
						block.start_encroachment = intrusion_from_start;
					}
					else
					{
						// move block down
						if (sideFloat_start != null)
						{
							int floatbase = sideFloat_start.getCumulativeOffsetFromReferenceAreaV(stack) + sideFloat_start.allocation_block_progression_dimension;

							int block_new_start = floatbase - block.getCumulativeOffsetFromReferenceAreaV(stack) + 1;

							block.space_before += block_new_start;
							block.allocation_offset_top_edge += block_new_start;
						}
					}
				}

				// Move block across when intrusion from end
				if (intrusion_from_end > 0)
				{
					// The intrusion passed in is the distance from the float's left edge to the
					// end of the reference area. For example, a 20000 reference area with the
					// float at 15000 gives 5000.
					if (!getBlockFitsWithSideFloat(stack, referenceArea, block, referenceArea.content_ipd - sideFloat_end.getCumulativeOffsetFromReferenceAreaH(stack)))
					{
						// move block down
						if (sideFloat_end != null)
						{
							int floatbase = sideFloat_end.getCumulativeOffsetFromReferenceAreaV(stack) + sideFloat_end.allocation_block_progression_dimension;

							int block_new_start = floatbase - block.getCumulativeOffsetFromReferenceAreaV(stack) + 1;

							// only down: the block may already be below a lower start float
							if (block_new_start > 0)
							{
								block.space_before += block_new_start;
								block.allocation_offset_top_edge += block_new_start;
							}
						}
					}
					else
					{
						// An end float only narrows the block; its left edge stays put.
						block.allocation_ipd -= intrusion_from_end;
						block.content_ipd -= intrusion_from_end;
						block.end_encroachment = intrusion_from_end;
					}
				}
			}
		}


		/// <summary>
		/// The block fits only if start + width + intrusion is strictly less than the reference
		/// content_ipd. For example, 0 + 12000 + 5000 = 17000 &lt; 20000 fits, while a total of
		/// exactly 20000 does not. An FOBlock uses its specified width (conditional component
		/// first, then length), and auto or absent counts as 0. Other blocks use allocation_ipd.
		/// </summary>
		private static bool getBlockFitsWithSideFloat(AreaStack stack, ObjectWithAttributes containing_ref, ObjectWithAttributes block, int float_intrusion_from_ref_area)
		{
			int block_IPD = 0;

			if (block is FOBlock)
			{
				if (block.GetHasProperty(PR_WIDTH))
				{
					Property widthProperty = block.get(PR_WIDTH);
					Property widthPropertyConditional = widthProperty.get(PR_CONDITIONAL);
					Property widthPropertyLength = widthProperty.get(PR_LENGTH);

					if (!widthPropertyConditional.getIsAuto(block))
					{
						block_IPD = widthPropertyConditional.getMps(block);
					}
					else if (!widthPropertyLength.getIsAuto(block))
					{
						block_IPD = widthPropertyLength.getMps(block);
					}
				}

				if (block_IPD == 0)
				{
					// hardwire for now
					block_IPD = 0;
				}
			}
			else
			{
				block_IPD = block.allocation_ipd;
			}

			int block_start_absolute = block.getCumulativeOffsetFromReferenceAreaH(stack);

			// hardwired for LTR

			if (block_start_absolute + block_IPD + float_intrusion_from_ref_area < containing_ref.content_ipd)
			{
				return true;
			}

			return false;
		}

		#endregion Floats

		/// <summary>
		/// The same overflowBlocks list filled by LayoutRegion is passed to the checker. Overflow
		/// is logged only when the LogOverflow setting is on.
		/// </summary>
		public void layoutRegion(RenderingContext rc,
			AreaStack stack,
			ExtendedList<BlockLevelNode> blocks,
			ExtendedList<object> overflowBlocks,
			ExtendedList<FOFootnoteBody> pendingFootnotesGoHere,
			bool data_is_complete
		)
		{
			// create a spacing object, because you need one.
			Spacing spacing = new Spacing(true);

			PositionAndSplitHelper psh = new PositionAndSplitHelper();

			// position the areas !!!
			psh.LayoutRegion (
				stack,
				overflowBlocks,
				rc,
				blocks,
				spacing,
				pendingFootnotesGoHere,
				data_is_complete
			);

			// log overflow
			if (rc.Settings.LogOverflow)
			{
				FORegion region = stack.getRegion();

				HyperObjectsOverflowChecker chkr = rc.getHyperObjectsOverflowChecker();
				chkr.checkOverflowAndLog (rc, region, overflowBlocks);
			}
		}

		// Layout footnotes
		public void layout_footnote_region (RenderingContext rc,
			AreaStack stack,
			ExtendedList<BlockLevelNode> blocks,
			ExtendedList<object> overflowBlocks,
			ExtendedList<object> pendingFootnotesGoHere,
			bool data_is_complete)
		{
			// get the footnote region.
			FORegion region = stack.getRegion ();

			// create a spacing object, because you need one.
			Spacing spacing = new Spacing(true);

			PositionAndSplitHelper psh = new PositionAndSplitHelper();

			psh.layout_footnotes (
				stack,
				overflowBlocks,
				rc,
				blocks,
				spacing,
				pendingFootnotesGoHere,
				data_is_complete
			);

			// log overflow
			if (rc.Settings.LogOverflow)
			{
				HyperObjectsOverflowChecker chkr = rc.getHyperObjectsOverflowChecker();
				chkr.checkOverflowAndLog (rc, region, overflowBlocks);
			}
		}


		//
		// This sets block.
		//
		private static void StaticPositionChildBlockImpl(
			RenderingContext rc,
			AreaStack stack,
			BlockLevelNode block,
			int cumulative_block_progression_dimension,
			int current_column_number_zerobased
		)
		{

			if (!block.traits_rtl)
			{
				StaticPositionChildBlockImpl_LTR(rc, stack, block, cumulative_block_progression_dimension, current_column_number_zerobased);
			}
			else
			{
				StaticPositionChildBlockImpl_RTL(rc, stack, block, cumulative_block_progression_dimension, current_column_number_zerobased);
			}
		}

		//
		// Works out the requested inline progression dimension and whether it was specified.
		//
		private static InlineProgressionDimensionInfo caclulateInlineProgressionDimension(
			AreaStack stack,
			BlockLevelNode block,
			int current_column_number_zerobased
		)
		{
			// Precedence: explicit width, clamped by getMaxWidthFitsWithinParentWidth; then width
			// from columns; then width from span. Columns and span count as specified only when
			// they give more than 0. Otherwise the result is 0 and not specified.
			InlineProgressionDimensionInfo ret = new InlineProgressionDimensionInfo();

			Property widthConditional = block.get(PR_WIDTH).get(PR_CONDITIONAL);

			ObjectWithAttributes block_parent = block.getParent();
			ObjectWithAttributes referenceArea = stack.getReferenceArea();

			bool ipd_is_auto = widthConditional.getIsAuto(block);

			ret.requested_ipd = 0;
			ret.ipd_specified_by_user = false;

			if (!ipd_is_auto)
			{
				ret.requested_ipd = widthConditional.getMps(block);
				ret.ipd_specified_by_user = true;
				int extra = block.getBorderAndPaddingInline();

				// ABSOLUTE POSITIONING and clipping
				ret.requested_ipd = block.getMaxWidthFitsWithinParentWidth(block.getIsAbsolutelyPositioned(), ret.requested_ipd);
			}
			else if (block.getCanCalculateOwnWidthFromColumns())
			{
				ret.requested_ipd = block.getOwnWidthFromColumns();
				if (ret.requested_ipd > 0)
				{
					ret.ipd_specified_by_user = true;
				}
			}
			else if (block.getCanCalculateOwnWidthFromSpan())
			{
				ret.requested_ipd = block.getOwnWidthFromSpan(current_column_number_zerobased, stack);
				if (ret.requested_ipd > 0)
				{
					ret.ipd_specified_by_user = true;
				}
			}

			return ret;
		}


		//
		// This sets block.content_ipd, block.allocation_ipd, block.content_offset_left_edge and block.allocation_offset_left_edge and block.content_origin_offset_x and block.content_origin_offset_y and block.content_rotation_ccw_degrees
		//
		private static void StaticPositionChildBlockImpl_LTR(
			RenderingContext rc,
			AreaStack stack,
			BlockLevelNode block,
			int cumulative_block_progression_dimension,
			int current_column_number_zerobased
		)
		{
			block.PreProcessBeforeCalculatingIndents(rc);

			ObjectWithAttributes block_parent = block.getParent();
			ObjectWithAttributes referenceArea = stack.getReferenceArea();

			InlineProgressionDimensionInfo inlineProgressionDimInfo = caclulateInlineProgressionDimension(stack, block, current_column_number_zerobased);

			// "0" if blocks parent is a reference area.
			int indentLeftFromParent = 0;
			// Offsets are relative to the parent's content, so the parent's start indent is
			// subtracted. For example, a block indent of 3000 under a parent indent of 1000 gives
			// 2000. A reference-area parent contributes 0.
			if (block_parent != null && !(block_parent is AReferenceArea))
			{
				indentLeftFromParent = block_parent.GetIndentStart();
			}

			int indentLeft = block.GetIndentStart();
			int indentRight = block.GetIndentEnd();
			int bpBefore = block.getBorderAndPaddingBefore();
			int bpAfter = block.getBorderAndPaddingAfter();
			int bpStart = block.getBorderAndPaddingStart();
			int bpEnd = block.getBorderAndPaddingEnd();

			int leftEdgeOffset = bpStart;
			int rightEdgeOffset = bpEnd;

			// Switch off apd when it's a reference area -- it is ref-orientation dependent.
			if (block is AReferenceArea)
			{
				block.setBlockProgressionDimensionIfSpecified(false);
			}

			// Set the start offset
			// Must come before setting the end offset
			block.allocation_offset_top_edge = cumulative_block_progression_dimension + block.space_before;

			int rotationDegrees = block.getRotationDegreesChecked();

			if (rotationDegrees == 0 || 180 == rotationDegrees)
			{
				// rotation == 0
				// legacy version
				if (!inlineProgressionDimInfo.ipd_specified_by_user)
				{
					// An unspecified width takes the reference area's full content_ipd inside a
					// BlockLevelAspect. Otherwise the block's indents are subtracted: 20000 - 2000
					// - 1000 = 17000.
					if (referenceArea is BlockLevelAspect)
					{
						block.content_ipd = referenceArea.content_ipd;
					}
					else
					{
						block.content_ipd = referenceArea.content_ipd - indentLeft - indentRight;
					}
				}
				else
				{
					block.content_ipd = inlineProgressionDimInfo.requested_ipd;
				}


				// allocation_ipd is content_ipd plus start and end border and padding.
				block.allocation_ipd = block.content_ipd + leftEdgeOffset + rightEdgeOffset;
				block.allocation_block_progression_dimension = block.content_block_progression_dimension + bpBefore + bpAfter;

				if (!block.GetStartOrEndIndentApplies())
				{
					block.content_offset_left_edge = 0;
					block.allocation_offset_left_edge = block.content_offset_left_edge - leftEdgeOffset;
				}
				else
				{
					// JAVA subtracts [ block_parent.effectiveIndentLeft - referenceArea->indentLeft ], but I think thats an error and the block should be as close as possible to the page

					block.content_offset_left_edge = indentLeft - indentLeftFromParent;
					// After the subtraction below, content_offset_left_edge equals leftEdgeOffset,
					// which is the content's position inside the block's own allocation rectangle.
					block.allocation_offset_left_edge = block.content_offset_left_edge - leftEdgeOffset;
				}

				// position block relative to table
				block.content_offset_left_edge -= block.allocation_offset_left_edge;



				// Ive put these in so I can ignore rotation
				block.allocation_offset_top_edge = cumulative_block_progression_dimension + block.space_before;
				// Top offsets are set here again for both 0 and 180 degrees, so rotation does not
				// change them.
				block.content_offset_top_edge = bpBefore;

				if (180 == rotationDegrees)
				{
					// For 180 degrees the origin is the far corner of the content. For example,
					// left 500 + ipd 10000 = 10500.
					block.content_origin_offset_x = block.content_offset_left_edge + block.content_ipd;
					block.content_origin_offset_y = block.content_offset_top_edge + block.content_block_progression_dimension;
					block.content_rotation_ccw_degrees = 180;
				}
			}
			else if (90 == rotationDegrees || 270 == rotationDegrees)
			{
				// rotation == 90 or 270: the width is the block-progression-dimension of the turned content, the height its inline-progression-dimension
				if (inlineProgressionDimInfo.ipd_specified_by_user)
				{
					// For 90 and 270 degrees the requested width becomes the content's
					// block-progression-dimension, and the reference width is used when none is
					// given.
					block.content_block_progression_dimension = inlineProgressionDimInfo.requested_ipd;
					block.allocation_ipd = block.content_block_progression_dimension + leftEdgeOffset + rightEdgeOffset;
				}
				else
				{
					block.allocation_ipd = referenceArea.content_ipd;
					block.content_block_progression_dimension = referenceArea.content_ipd - indentLeft - indentRight;
				}

				// int.MaxValue means no limit. Any other limit becomes the turned content's
				// inline-progression-dimension.
				if (block.getBlockProgressionDimensionLimit() != int.MaxValue)
				{
					block.content_ipd = block.getBlockProgressionDimensionLimit();
					block.allocation_block_progression_dimension = block.content_ipd + bpBefore + bpAfter;
				}
				else
				{
					ObjectWithAttributes parentRegion = null;
					// Takes the first reference-area ancestor in the reversed list that has a
					// non-zero block-progression-dimension, skipping the block itself, and falls
					// back to the containing region. For example, 50000 - 8000 top offset leaves a
					// height of 42000.
					foreach (ObjectWithAttributes check in block.getParentsToRegion().reversed())
					{
						if (check == block)
						{
							continue;
						}

						if (!(check is AReferenceArea))
						{
							continue;
						}

						if (check.content_block_progression_dimension == 0)
						{
							continue;
						}

						parentRegion = check;
						break;
					}


					if (parentRegion == null)
					{
						parentRegion = block.getContainingRegion();
					}

					// this *is* tested in visual FO tests 1

					// ??? this doesnw't work if left->top. Unless offset_top_edge is set >0. Doing so causes horrible recursion
					block.allocation_block_progression_dimension = parentRegion.content_block_progression_dimension - block.allocation_offset_top_edge;
					block.content_ipd = block.allocation_block_progression_dimension;
				}


				//
				// RULE 1 : if you set content_block_progress_..., then don't recalculate it..
				//
				block.setBPDLocked(true);
			}



			// This runs for every rotation and replaces the allocation_offset_left_edge set in the
			// branches above.
			block.allocation_offset_left_edge = indentLeft - indentLeftFromParent - leftEdgeOffset;


			//
			// ooops. nope, they're all hardwired buddy
			//
			if (90 == rotationDegrees)
			{
				// The 90 and 270 degree origins depend on the allocation_offset_left_edge set just
				// above, so they must come after it.
				block.content_origin_offset_x = indentLeft - block.allocation_offset_left_edge;
				block.content_origin_offset_y = block.content_offset_top_edge + bpBefore + block.content_ipd;
				block.content_rotation_ccw_degrees = 90;
			}
			else if (270 == rotationDegrees)
			{
				block.content_origin_offset_x = indentLeft - block.allocation_offset_left_edge + block.content_block_progression_dimension;
				block.content_origin_offset_y = block.content_offset_top_edge + bpBefore;
				block.content_rotation_ccw_degrees = 270;
			}



		}

		//
		// This sets block.content_ipd, block.allocation_ipd, block.content_offset_left_edge and block.allocation_offset_left_edge and block.content_origin_offset_x and block.content_origin_offset_y and block.content_rotation_ccw_degrees
		//
		private static void StaticPositionChildBlockImpl_RTL(
			RenderingContext rc,
			AreaStack stack,
			BlockLevelNode block,
			int cumulative_block_progression_dimension,
			int current_column_number_zerobased
		)
		{
			block.PreProcessBeforeCalculatingIndents(rc);

			ObjectWithAttributes block_parent = block.getParent();
			ObjectWithAttributes referenceArea = stack.getReferenceArea();

			InlineProgressionDimensionInfo inlineProgressionDimInfo = caclulateInlineProgressionDimension(stack, block, current_column_number_zerobased);

			int indentLeft = block.GetIndentStart();
			int indentRight = block.GetIndentEnd();
			int bpBefore = block.getBorderAndPaddingBefore();
			int bpAfter = block.getBorderAndPaddingAfter();
			int bpStart = block.getBorderAndPaddingStart();
			int bpEnd = block.getBorderAndPaddingEnd();

			// In right-to-left, the left edge carries the end border and padding, and the right
			// edge carries the start.
			int leftEdgeOffset = bpEnd;
			int rightEdgeOffset = bpStart;

			// "0" if blocks parent is a region.			
			int indentLeftFromParent = 0;
			int indentRightFromParent = 0;
			if (block_parent != null && !(block_parent is AReferenceArea))
			{
				indentLeftFromParent = block_parent.GetIndentStart();
				indentRightFromParent = block_parent.GetIndentEnd();
			}

			// Switch off apd when it's a reference area -- it is ref-orientation dependent.
			if (block is AReferenceArea)
			{
				block.setBlockProgressionDimensionIfSpecified(false);
			}

			// Set the start offset
			// Must come before setting the end offset
			block.allocation_offset_top_edge = cumulative_block_progression_dimension + block.space_before;

			int rotationDegrees = block.getRotationDegreesChecked();


			int leftFromParent = indentLeft - indentLeftFromParent;

			// In right-to-left, the horizontal offset comes from the end indent relative to the
			// parent's end indent. For example, 3000 - 1000 = 2000.
			int RightFromParent = indentRight - indentRightFromParent;

			if (rotationDegrees == 0 || 180 == rotationDegrees)
			{
				// rotation == 0
				if (!inlineProgressionDimInfo.ipd_specified_by_user)
				{
					if (referenceArea is BlockLevelAspect)
					{
						block.content_ipd = referenceArea.content_ipd;
					}
					else
					{
						block.content_ipd = referenceArea.content_ipd - indentLeft - indentRight;
					}
				}
				else
				{
					block.content_ipd = inlineProgressionDimInfo.requested_ipd;
				}


				block.allocation_ipd = block.content_ipd + leftEdgeOffset + rightEdgeOffset;
				block.allocation_block_progression_dimension = block.content_block_progression_dimension + bpBefore + bpAfter;



				// My maths is tested in ibex31_rtl_test_fo_4_6_1
				block.content_offset_left_edge = RightFromParent;

				// As in left-to-right, the subtraction below leaves content_offset_left_edge equal
				// to leftEdgeOffset, here the end border and padding.
				block.allocation_offset_left_edge = block.content_offset_left_edge - leftEdgeOffset;


				// position block relative to table
				block.content_offset_left_edge -= block.allocation_offset_left_edge;

				block.allocation_offset_top_edge = cumulative_block_progression_dimension + block.space_before;


				block.content_offset_top_edge = bpBefore;



				// this has been tested in a no_ui_test
				if (180 == rotationDegrees)
				{
					block.content_origin_offset_x = block.content_offset_left_edge + block.content_ipd;
					block.content_origin_offset_y = block.content_offset_top_edge + block.content_block_progression_dimension;
					block.content_rotation_ccw_degrees = 180;
				}
			}
			else if (90 == rotationDegrees || 270 == rotationDegrees)
			{
				// rotation == 90 or 270: the width is the block-progression-dimension of the turned content, the height its inline-progression-dimension
				if (inlineProgressionDimInfo.ipd_specified_by_user)
				{
					block.content_block_progression_dimension = inlineProgressionDimInfo.requested_ipd;
					block.allocation_ipd = block.content_block_progression_dimension + leftEdgeOffset + rightEdgeOffset;
				}
				else
				{
					block.allocation_ipd = referenceArea.content_ipd;
					block.content_block_progression_dimension = referenceArea.content_ipd - indentLeft - indentRight;
				}

				if (block.getBlockProgressionDimensionLimit() != int.MaxValue)
				{
					block.content_ipd = block.getBlockProgressionDimensionLimit();
					block.allocation_block_progression_dimension = block.content_ipd + bpBefore + bpAfter;
				}
				else
				{
					ObjectWithAttributes parentRegion = null;
					foreach (ObjectWithAttributes check in block.getParentsToRegion().reversed())
					{
						if (check == block)
						{
							continue;
						}

						if (!(check is AReferenceArea))
						{
							continue;
						}

						if (check.content_block_progression_dimension == 0)
						{
							continue;
						}

						parentRegion = check;
						break;
					}


					if (parentRegion == null)
					{
						parentRegion = block.getContainingRegion();
					}


					block.allocation_block_progression_dimension = parentRegion.content_block_progression_dimension - block.allocation_offset_top_edge;
					block.content_ipd = block.allocation_block_progression_dimension;
				}

				//
				// RULE 1 : if you set content_block_progress_..., then don't recalculate it..
				//
				block.setBPDLocked(true);
			}



			// This replaces the value set above for every rotation, and it is based on the end
			// indent. The 90 and 270 degree origins below still use the start indent.
			block.allocation_offset_left_edge = RightFromParent - leftEdgeOffset;



			if (90 == rotationDegrees)
			{
				block.content_origin_offset_x = indentLeft - block.allocation_offset_left_edge;
				block.content_origin_offset_y = block.content_offset_top_edge + bpBefore + block.content_ipd;
				block.content_rotation_ccw_degrees = 90;
			}
			else if (270 == rotationDegrees)
			{
				block.content_origin_offset_x = indentLeft - block.allocation_offset_left_edge + block.content_block_progression_dimension;
				block.content_origin_offset_y = block.content_offset_top_edge + bpBefore;
				block.content_rotation_ccw_degrees = 270;
			}
		}
	}
}
