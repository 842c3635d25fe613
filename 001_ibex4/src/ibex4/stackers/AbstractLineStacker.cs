/*
 * Works out the vertical layout of one line of inline content inside a block: its height, the
 * positions of its baselines, and where each item's top edge sits. stack is the public entry
 * point. It first stores block font metrics and half-leading in protected fields, then runs the
 * subclass's stackImpl. After that it compares the line with its containing region and zeroes
 * lines made only of zero-height elements. getMaxBox reads those stored fields, so it relies on
 * calculateAscenderAndOtherMembers having run for the same block.
 * expandLeadersThenAlignThenPositionWords then places the line horizontally and lets the line
 * position its own words.
 */
using System;
using ibex4.constants;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.regions;

namespace ibex4.stackers
{
    /// <summary>
    /// Holds per-block metrics that every stack call overwrites, so the fields always describe the
    /// block most recently stacked by this instance.
    /// </summary>
    abstract class AbstractLineStacker
	{
		/// <summary>
		/// Optimum of the block's line-height property, read through getMps, so it is in the same
		/// units as the other line dimensions.
		/// </summary>
		protected int m_line_height;
		/// <summary>
		/// Half of (line-height minus block ascender plus descender), using integer division. It
		/// can be negative unless the negative-leading setting clamps the leading to zero.
		/// </summary>
		protected int m_half_leading;

		/// <summary>
		/// The block's font from the factory, requested with -1. getMaxBox uses it to compute every
		/// item's baseline shift.
		/// </summary>
		protected ILogicalFont m_block_font;
		/// <summary>
		/// Font size in points times 1000, truncated to an int.
		/// </summary>
		protected int m_block_font_size;
		protected int m_block_ascender;
		/// <summary>
		/// Stored as a positive distance below the baseline, because the font's descender is
		/// negated.
		/// </summary>
		protected int m_block_descender;
        /// <summary>
        /// Set once by the constructor. Font lookups and fallbacks use it, and so does the
        /// line-positioning call, even when a method is handed a different context.
        /// </summary>
        protected readonly RenderingContext m_rc;

		/// <summary>
		/// Subclass hook that does the actual stacking. stack calls it only after the block metrics
		/// above are filled in.
		/// </summary>
		public abstract void stackImpl(FOBlock block, FOLine line);

        protected AbstractLineStacker(RenderingContext rc) {
            m_rc = rc;
        }  

		   
		/// <summary>
		/// Collapses a line whose items are all AZeroHeightElement, setting both allocation and
		/// content bpd to 0. An empty line, or one already at 0 bpd, is left as it is. The first
		/// other kind of item stops the scan.
		/// </summary>
		private void checkFoZeroLineHeight(FOLine line) {
			if (line.allocation_block_progression_dimension > 0 && !line.empty()) {
				bool allZeroHeight = true;
				foreach(BlockOrInlineLevelNode p in line) {
					if (!(p is AZeroHeightElement)) {
						allZeroHeight = false;
						break;
					}
				}
				if (allZeroHeight) {
					line.allocation_block_progression_dimension = 0;
					line.content_block_progression_dimension = 0;
				}
			}
		}

		/// <summary>
		/// Fills the block metric fields. For example, ascender 9000 and descender 3000 give a
		/// natural height of 12000. A line-height of 14400 then gives leading 2400 and half-leading
		/// 1200. A line-height of 10000 gives leading -2000 and half-leading -1000, unless
		/// DisableNegativeLeading clamps it to 0.
		/// </summary>
		private void calculateAscenderAndOtherMembers(FOBlock block, FOLine line) {
            m_block_font = m_rc.getFontFactory().getFont(block,-1);
			float pfontsz = block.get(Ids.FONT_SIZE).getPts(block);
			m_block_font_size = (int)(pfontsz * 1000);
			m_block_ascender = (int)(m_block_font.getAscender() * pfontsz);
			m_block_descender = (int)(-(m_block_font.getDescender() * pfontsz));

			int natural_line_height = m_block_ascender + m_block_descender;
			LineHeightProperty lineheightP = (LineHeightProperty)block.get(Ids.LINE_HEIGHT);
			SpaceOptimumProperty lineheight = (SpaceOptimumProperty)lineheightP.get(Ids.OPTIMUM);
			m_line_height = lineheight.getMps(block);
			int pleading = m_line_height - natural_line_height;
			// Negative leading is kept unless the setting disables it. Positive or zero leading
			// always passes through.
			pleading = (pleading >= 0 || !m_rc.Settings.DisableNegativeLeading) ? pleading : 0;

			m_half_leading = pleading / 2;
			// Trimming is skipped only when whitespace-collapse and whitespace-treatment are both
			// preserve. Any other combination trims the line according to its alignment.
			if (block.getWhitespaceCollapse() == eWhitespaceCollapse.preserve && block.getWhitespaceTreatment() == eWhitespaceTreatment.preserve) {
				//do nothing if option is  set
			}
			else {
				line.trimBasedOnAlignment(m_rc);
			}
		}

        /// <summary>
        /// The order matters: metrics, then the subclass's stacking, then the region overflow
        /// check, then the zero-height collapse. The collapse runs last, so it wins over any bpd
        /// set earlier.
        /// </summary>
        public void stack(RenderingContext rc,FOBlock block,FOLine line) {
			calculateAscenderAndOtherMembers(block, line);
            stackImpl(block, line);
			// With no containing region, the overflow check is skipped entirely.
			ObjectWithAttributes region=block.getContainingRegion();
			if(region!=null) {
				int rbpd=region.content_block_progression_dimension;
				
				//if we are rotated ninety degrees, we need to handle this differently below
				int rotation_degree=block.getCumulativeRotationDegreesFromRegion();
				// At a quarter or three-quarter turn, the block axis runs along the region's
				// inline axis. The available height therefore comes from content_ipd. Abs also
				// catches the negative angles.
				if(Math.Abs(rotation_degree)==90 || Math.Abs(rotation_degree)==270){
					rbpd=region.content_ipd;				
				}
			
				// Uses the line's allocation bpd as set by stackImpl. The space-before of the
				// block chain is then added to it.
				int tmp=line.allocation_block_progression_dimension;//start with bpd
			
				//sum the space before of the block and its ancestors up to the region
				ObjectWithAttributes tmb=block;

				//Set limit to avoid infinite loop
				int limit=20;
				
				// Climbs from the block upward and adds each node's space_before. It stops after
				// reaching an FORegion, whose own space-before is not added, or after 20
				// additions.
				while(limit>0 && tmb!=null) {	
				
					tmp+=tmb.space_before;

					tmb=tmb.getParent();//sometimes via line, sometimes not

					if(tmb is FORegion) {
						break;
					}
					limit--;
				}//while
			
				// Only logs overflow. The line is changed only when it holds images.
				if(tmp>rbpd) {
					Logger.getLogger().info("line height + space before exceeds height of region");
					if(!line.empty()) {
						// Reports just the first item that carries attributes, so the message
						// points at one location.
						foreach(Object o in line) {
							if(o is ObjectWithAttributes) {
								ObjectWithAttributes how=(ObjectWithAttributes)o;
								Logger.getLogger().info("line includes "+how.getDescriptionForErrorMessages()+" from "+how.getXMLLocation());
								break;
							}
						}
					}
					// Example: a region extent of 500000 shrinks an image line to 400000. A zero
					// extent is skipped so the line is not set to zero height.
					if(line.containsAnyImages()) {
						//shrink lines holding images so that they fit in the region
						if(rbpd!=0) {
							line.allocation_block_progression_dimension=(int)((float)rbpd*.8f);
						}
					}

				}
			}
			
			
			// Runs after the overflow adjustment, so an image line shrunk above can still be
			// zeroed if every item is zero-height.
			checkFoZeroLineHeight(line);
		}//stack

		/// <summary>
		/// Item ascender in the item's own font. It falls back to the font factory when the handle
		/// does not resolve in m_rc.
		/// </summary>
		private int getAscender(InlineLevelNode word) {
			float fsz = word.getFontSize();
			ILogicalFont font = m_rc.getFont(word.getFontHandle());
            if (font==null) {
                font = m_rc.getFontFactory().getFont(word,-1);
            }
          	return (int)(font.getAscender()*fsz);
		}
		/// <summary>
		/// Same font fallback as getAscender. The result is negated so the descender comes back as
		/// a positive distance.
		/// </summary>
		private int getDescender(InlineLevelNode word) {
			float fsz = word.getFontSize();
            ILogicalFont font = m_rc.getFont(word.getFontHandle());
            if (font==null) {
                font = m_rc.getFontFactory().getFont(word,-1);
            }
            return -(int)(font.getDescender() * fsz);
		}

        /// <summary>
        /// Returns a first estimate of line height: the largest extent above the dominant baseline
        /// plus the largest below it. It also writes the line's baseline fields and each item's
        /// half_leading and allocation_offset_top_edge. Items are cast to InlineLevelNode.
        /// </summary>
        protected int getMaxBox(RenderingContext rc,FOBlock block,FOLine line) {
			int m_above_baseline_dominant=0;
			int m_below_baseline_dominant=0;
			bool has_dominant=false;
			// The line has a dominant baseline only if a non-whitespace item uses Dominant
			// alignment. This decides the fallbacks further down.
			foreach(InlineLevelNode p in line) {
				//dominant baseline on a non-whitespace element?
				if(!p.getIsWhitespace() && p.getAlignmentBaseline()==Baseline.Dominant) {
					has_dominant=true;
					break;
				}
			}

            // Items aligned to the before edges are held back. Their placement depends on the
            // above-baseline maximum from all the other items.
            ExtendedList<Object>                    foTextBefore = new ExtendedList<object>();
			foreach(InlineLevelNode p in line) {
                String a = p.get(Ids.LINE_HEIGHT_SHIFT_ADJUSTMENT).getString(p);
				// By default a baseline shift enlarges the line box. The disregard-shifts value
				// turns that off for the item.
				p.baselineShiftIncreasesLineHeight=true;
				if("disregard-shifts".Equals(a)) {
					p.baselineShiftIncreasesLineHeight=false;
				}
			}
			foreach(InlineLevelNode word in line) {

				int height = 0;
				int lineheight=0;
				float fsz = word.getFontSize();
				ILogicalFont font = rc.getFont(word.getFontHandle());
                if (font==null) {
                    font = m_rc.getFontFactory().getFont(word,-1);
                }
				// The shift is computed against the block font and stored on the item. Later
				// passes and the offset loop use it.
				word.baseline_shift = calculateBaselineShift(word,m_block_font,fsz);

				Baseline alignment = word.getAlignmentBaseline();

				if (alignment==Baseline.TextBeforeEdge ||
					alignment==Baseline.BeforeEdge) {
					foTextBefore.push_back(word);
				} else {
					// Only alignments whose underlying value is zero, Middle or AfterEdge apply
					// the shift to the measures below.
					bool shiftedBaseline = (int)alignment == 0 || Baseline.Middle == alignment || Baseline.AfterEdge == alignment;
					
					switch(word.getHeightSource()) {
						case HeightSource.FontSize:
							//positive descender, value is distnace below baseline
							word.ascender= (int)(font.getAscender()*fsz);
							word.descender= -(int)(font.getDescender()*fsz);
							word.above_baseline=word.ascender;
							word.below_baseline=word.descender;
							// Example: ascender 9000, descender 3000, shift 2000. If shifts count,
							// the maxima see 11000 above and 1000 below. If shifts are
							// disregarded, the maxima see 9000 and 3000, but the item still stores
							// the shifted values for positioning.
							if(shiftedBaseline) {
								if(word.baselineShiftIncreasesLineHeight) {
									word.above_baseline+=word.baseline_shift;
									word.below_baseline-=word.baseline_shift;
									
									m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
									m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
								} 
								else {
									m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
									m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);								
									
									word.above_baseline+=word.baseline_shift;
									word.below_baseline-=word.baseline_shift;
								}
							}
							lineheight = word.ascender + word.descender;
							height=lineheight;
							break;
						case HeightSource.Image:
							height=0;
							// An external graphic measures its height through
							// recalculateBlockProgressionDimension2. Other image-sourced items use
							// the general recalculation.
							if(word is FOExternalGraphic) {
								FOExternalGraphic what=(FOExternalGraphic)word;
								height=what.recalculateBlockProgressionDimension2();
							}
							else {
								height=word.recalculateBlockProgressionDimension();
							}
							switch(alignment) {
								case Baseline.Middle:
									//WARNING: can lead to too small line heights
									word.ascender=height/2;
									word.above_baseline=height/2;
									
									word.descender=word.ascender;
									word.below_baseline=word.above_baseline;

									if(shiftedBaseline) {
										if(word.baselineShiftIncreasesLineHeight) {
											m_above_baseline_dominant=Math.Max(word.above_baseline+word.baseline_shift,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline-word.baseline_shift,m_below_baseline_dominant);
										} else {
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
										}
										word.above_baseline+=word.baseline_shift;
										word.below_baseline-=word.baseline_shift;
									}
									break;
								case Baseline.BeforeEdge:
								case Baseline.TextBeforeEdge:
									//handled when dominants are calculated, including baseline_shift of default 0
									break;
								case Baseline.AfterEdge:
								case Baseline.TextAfterEdge:
									// An after-edge image hangs entirely above its reference. The
									// maxima are not touched, so it does not grow the dominant
									// extent.
									word.above_baseline=height;
									word.below_baseline=0;
								   	//doesn't increase the line height, pass
									break;
								case Baseline.Dominant:
								default:
									// The image stands on the baseline with its full height above
									// it. Only the above-baseline maximum is raised.
									word.ascender=height;
									word.above_baseline=word.ascender;
									word.descender=0;
									if(shiftedBaseline) {
										if(word.baselineShiftIncreasesLineHeight) {
											word.above_baseline+=word.baseline_shift;
											word.descender-=word.baseline_shift;
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
										} else {
											m_above_baseline_dominant=Math.Max(word.ascender,m_above_baseline_dominant);
											word.above_baseline+=word.baseline_shift;
											word.descender-=word.baseline_shift;
										}
									}
									break;
							}
							break;
						case HeightSource.InlineContainer:
							height=word.recalculateBlockProgressionDimension();

							switch(alignment) {
								case Baseline.Middle://MIDDLE
									word.ascender=height/2;
									word.descender=word.ascender;
									word.above_baseline=height/2;
									word.below_baseline=word.above_baseline;
										
									if(shiftedBaseline) {
										if(word.baselineShiftIncreasesLineHeight) {
											word.above_baseline+=word.baseline_shift;
											word.below_baseline-=word.baseline_shift;											
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
										}
										else {
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);								
											
											word.above_baseline+=word.baseline_shift;
											word.below_baseline-=word.baseline_shift;							
										}
									}
									break;
								case Baseline.BeforeEdge:
								case Baseline.TextBeforeEdge:
									//handled when dominants are calculated
									break;
								case Baseline.AfterEdge:
								case Baseline.TextAfterEdge:
									// An after-edge inline container does feed the maxima when
									// shiftedBaseline holds, unlike the image case.
									word.above_baseline=height;
									word.below_baseline=0;
									word.ascender=word.above_baseline;
									word.descender=word.below_baseline;
									if(shiftedBaseline) {
										if(word.baselineShiftIncreasesLineHeight) {
											word.above_baseline+=word.baseline_shift;
											word.below_baseline-=word.baseline_shift;
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
										}
										else {
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);								
											
											word.above_baseline+=word.baseline_shift;
											word.below_baseline-=word.baseline_shift;							
										}
									}
									break;
								case Baseline.Dominant://DOMINANT
								default:
									// An FOInlineContainer supplies its own height above its first
									// baseline. Other items use their font ascender, and the
									// descender is the rest of the height. For example, height
									// 20000 and ascender 15000 give a descender of 5000.
									if(word is FOInlineContainer) {
										FOInlineContainer foic=(FOInlineContainer)word;
										word.ascender=foic.getHeightAboveFirstBaseline();
										word.above_baseline=word.ascender;
									} else {
										word.ascender=getAscender(word);
									}
									word.descender=height-word.ascender;
									word.below_baseline=height-word.above_baseline;
									if(shiftedBaseline) {
										if(word.baselineShiftIncreasesLineHeight) {
											word.above_baseline+=word.baseline_shift;
											word.below_baseline-=word.baseline_shift;
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
										}
										else {
											m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
											m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);								
											
											word.above_baseline+=word.baseline_shift;
											word.below_baseline-=word.baseline_shift;							
										}
									}
									break;
							}//switch
							break;
					}//height,switch

				}
			}//foreach

			// A snapshot taken before the held-back items are measured. Their tops line up with
			// this value even if they later raise the maximum.
			int above_baseline_dominant=m_above_baseline_dominant;
			if(!foTextBefore.empty()) {
				foreach(InlineLevelNode word in foTextBefore) {
					int height=0;
					float fsz = word.getFontSize();
					ILogicalFont font = rc.getFont(word.getFontHandle());
	                if (font==null) {
	                    font = m_rc.getFontFactory().getFont(word,-1);
	                }
					word.baseline_shift = calculateBaselineShift(word,m_block_font,fsz);
					
					string block_progression_dimension_value = word.get(Ids.LINE_HEIGHT_SHIFT_ADJUSTMENT).getString(word);

					Baseline alignment = word.getAlignmentBaseline();
					
					switch(word.getHeightSource()) {
						case HeightSource.FontSize:
							// Natural font height is measured first. The top is then pinned to the
							// dominant maximum, and the remainder goes below. For example, height
							// 12000 against a dominant 9000 leaves 3000 below.
							word.ascender= (int)(font.getAscender()*fsz);
							word.descender= -(int)(font.getDescender()*fsz);
							height=word.ascender+word.descender;

							word.ascender=above_baseline_dominant;
							word.above_baseline=above_baseline_dominant;
							word.descender=height-word.ascender;
							word.below_baseline=height-word.above_baseline;
							if(word.baselineShiftIncreasesLineHeight) {
								word.above_baseline+=word.baseline_shift;
								word.below_baseline-=word.baseline_shift;										
								m_above_baseline_dominant=Math.Max(word.above_baseline,m_above_baseline_dominant);
								m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
							}
							break;
						case HeightSource.Image:
							height=0;
							// This cast assumes every image-sourced before-edge item is an
							// FOExternalGraphic. Any other type throws InvalidCastException.
							FOExternalGraphic external_graphic=(FOExternalGraphic)word;
							height=external_graphic.recalculateBlockProgressionDimension2();
										
							switch(alignment) {
								case Baseline.BeforeEdge:
								case Baseline.TextBeforeEdge:
									word.ascender=above_baseline_dominant;
									// Clamped so a short image adds nothing below the baseline.
									// For example, height 20000 against a dominant 15000 gives
									// 5000, which can raise the below maximum.
									word.descender=Math.Max(0,height-above_baseline_dominant);
									word.above_baseline=above_baseline_dominant;
									word.below_baseline=word.descender;
									if(word.baselineShiftIncreasesLineHeight) {
										word.above_baseline+=word.baseline_shift;
										word.below_baseline-=word.baseline_shift;
									}
									m_below_baseline_dominant=Math.Max(word.below_baseline,m_below_baseline_dominant);
								   	break;
							}//switch
							break;
						case HeightSource.InlineContainer:
							// Held-back inline containers store their measures but do not feed
							// either maximum.
							height=word.recalculateBlockProgressionDimension();
										
							switch(alignment) {
								case Baseline.BeforeEdge:
								case Baseline.TextBeforeEdge:
									word.ascender=above_baseline_dominant;
									word.descender=height-above_baseline_dominant;
									word.above_baseline=height;
									word.below_baseline=0;
									if(word.baselineShiftIncreasesLineHeight) {
										word.above_baseline+=word.baseline_shift;
										word.below_baseline-=word.baseline_shift;										
									}
									break;
							}//switch
							break;
					}//height,switch

				}
			}

			int line_height = m_above_baseline_dominant+m_below_baseline_dominant;//1st approx
			// Baseline position measured from the line top. For example, half-leading 1200 plus an
			// above maximum of 9000 puts it at 10200. With a block ascender of 9000, the
			// text-before-edge is then at 1200.
			int baseline_relative_to_line = m_half_leading+m_above_baseline_dominant;			
			line.baseline_dominant_relative_to_line=baseline_relative_to_line;
			line.baseline_before_edge=m_half_leading;
			line.baseline_text_before_edge=baseline_relative_to_line-m_block_ascender;
			line.baseline_after_edge=baseline_relative_to_line+m_below_baseline_dominant;
			line.baseline_text_after_edge=baseline_relative_to_line+m_block_descender;;
			line.baseline_middle=baseline_relative_to_line-(line.baseline_after_edge-line.baseline_before_edge)/2;
			// A line made only of leaders puts its baseline and both after edges at the full
			// line-height. An empty line also matches here, because both sizes are zero.
			if(!has_dominant) {
				ExtendedList<Object> l=line.getLeaders();
				if(l.size()==line.size()) {
					//all leaders
					baseline_relative_to_line=m_line_height;
					line.baseline_after_edge=m_line_height;
					line.baseline_text_after_edge=m_line_height;
					has_dominant=true;
				}
			}
			if(!has_dominant) {
				//include all "afters" in calculation
				bool afters_only=true;
				int m_dominant_after=0;
				foreach(InlineLevelNode p in line) {
					Baseline p_align=p.getAlignmentBaseline();
					if(p_align==Baseline.AfterEdge) {
						continue;
					}
					if(p_align==Baseline.TextAfterEdge) {
						continue;
					}
					afters_only=false;
					break;
				}
				if(afters_only) {
					//make sure they are in line
					foreach(InlineLevelNode p in line) {
						// The after edges are placed at the tallest item's above_baseline. The
						// line height becomes the larger of that and the below maximum.
						m_dominant_after=Math.Max(m_dominant_after,p.above_baseline);
					}
					line.baseline_after_edge=m_dominant_after;
					line.baseline_text_after_edge=m_dominant_after;
					has_dominant=true;
					line.baseline_dominant_relative_to_line=baseline_relative_to_line;
					line.baseline_middle=baseline_relative_to_line-(line.baseline_after_edge-line.baseline_before_edge)/2;
					line_height=Math.Max(m_below_baseline_dominant,m_dominant_after);
				}

			}

			// With still no dominant baseline, the outer before and after edges collapse onto the
			// block's text edges.
			if(!has_dominant) {
				line.baseline_before_edge = line.baseline_text_before_edge;
				line.baseline_after_edge = line.baseline_text_after_edge;
			}

			//calculate and cache allocation_offset_top_edge
            foreach (InlineLevelNode word in line) {
				Baseline alignment = word.getAlignmentBaseline();
 				// Every item takes the line's half-leading. Only text-after-edge items reset it to
 				// zero below.
 				word.half_leading = m_half_leading;

				switch(alignment) {
					case Baseline.Dominant:
					case Baseline.Middle:
						// Top edge measured from the line top. For example, a baseline at 10200
						// and an item rising 9000 above it give an offset of 1200.
						word.allocation_offset_top_edge = baseline_relative_to_line - word.above_baseline;
	                	break;
					case Baseline.BeforeEdge:
						word.allocation_offset_top_edge = line.baseline_before_edge;
						break;
					case Baseline.TextBeforeEdge:
						word.allocation_offset_top_edge = line.baseline_text_before_edge;
						break;
					case Baseline.AfterEdge:
						word.allocation_offset_top_edge = line.baseline_after_edge-word.above_baseline;
						break;
					case Baseline.TextAfterEdge:
						word.half_leading=0;
						word.allocation_offset_top_edge = line.baseline_text_after_edge - word.above_baseline;
						break;
					// Any other alignment leaves the item's cached offset unchanged.
					default:
						break;
				}
			}
			return line_height;
        }//getMaxBox

		/// <summary>
		/// Places the line at the left edge and at the block's accumulated bpd, so it sits below
		/// the earlier content. A zero allocation width takes the block's content width, and this
		/// sets both allocation and content ipd.
		/// </summary>
		public void expandLeadersThenAlignThenPositionWords(RenderingContext rc, FOBlock block, FOLine line, bool treat_as_last_line) {
            line.allocation_offset_left_edge = 0;
			line.allocation_offset_top_edge = block.cumulative_block_progression_dimension;
			if(line.allocation_ipd==0) {
				line.allocation_ipd=line.content_ipd=block.content_ipd;
			}
                     
			
			line.ExpandLeadersThenAlignThenPositionWords(m_rc, block, treat_as_last_line);
		}

        /// <summary>
        /// Each shift kind reads the same baseline-shift property as a length through getMps. The
        /// result is that length, and a positive value raises the item in getMaxBox.
        /// </summary>
        public static int calculateBaselineShift(ObjectWithAttributes word, ILogicalFontRO font, float fontSize) {
			BaselineShiftProperty shiftP=(BaselineShiftProperty)word.get(Ids.BASELINE_SHIFT);
			eBaselineShift b=shiftP.getShift();

			//Get baseline shift from properties
			int shift=0;
			bool scale_by_fontSize=false;
			switch (b) {
				case eBaselineShift.baseline:
					shift = word.get(Ids.BASELINE_SHIFT).getMps(word);
					break;
				case eBaselineShift.subscript:
					shift = word.get(Ids.BASELINE_SHIFT).getMps(word);
					break;
				case eBaselineShift.superscript:
					shift = word.get(Ids.BASELINE_SHIFT).getMps(word);
					break;
				case eBaselineShift.length:
				default:
					shift = word.get(Ids.BASELINE_SHIFT).getMps(word);
					break;
			}
			if(scale_by_fontSize) {
				shift=(int)(shift*fontSize);
			}

			return shift;
		}

	}//class
}
