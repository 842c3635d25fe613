/*
 * Leader inline that fills line space with a rule, dots or blank space. Its style is resolved from
 * leader-pattern and rule-style on first use and then cached. Its width starts from the optimum
 * leader-length and can be capped through reduceWidthTo. expandFirstCharBy replaces the alignment
 * offset instead of adding to it, and getStart gives the drawing start point for rule-like styles.
 */
using ibex4.constants;
using ibex4.destinations.pdf.writers;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils.columnwidthcalcs;
namespace ibex4.formattingobjects.inline 
{ 
	internal class FOLeader : PCDATA, AnObjectWhichShouldBeEmpty, IPDFWritable
	{
		/// <summary>
		/// Cached result of getStyle; the value unknown means it has not yet been resolved.
		/// </summary>
		private eLeaderStyle _style = eLeaderStyle.unknown;

		public int index;

		public int _amountOfDeferrementAdjustmentX;
		public bool _containingReferenceAreaStartEdgeIsSet;
		
		/// <summary>
		/// Width cap set by reduceWidthTo or setCalculatedMaxWidth. Zero means no cap.
		/// </summary>
		private int _calculatedMaxWidth;

		/// <summary>
		/// Width most recently added by expandFirstCharBy, kept so the next call can remove it
		/// before adding the new amount.
		/// </summary>
		public int leading_alignment_offset;

		public FOLeader(RenderingContext rc) : base (rc) {}
		
		public void setContainingRefAreaStartEdge(int edge)
		{
			_containingReferenceAreaStartEdgeIsSet = true;
		}
		
		public void setDeferrmentAdjustment(int adjustment)
		{
			_amountOfDeferrementAdjustmentX = adjustment;
		}
		
		public eLeaderStyle getStyle()
		{
			// Resolved only once. For example, pattern rule with rule-style dashed gives dashes,
			// pattern rule with any unlisted rule-style gives solid, and a pattern that is not
			// rule, dots or space also gives solid.
			if (_style == eLeaderStyle.unknown)
			{
				string leaderPattern = ((EnumProperty)get_p_leader_pattern()).getString(this);
				string ruleStyle = ((EnumProperty)get_p_rule_style()).getString(this);
				
				_style = eLeaderStyle.solid;
				if ("rule".Equals(leaderPattern))
				{
					if ("dotted".Equals(ruleStyle))
					{
						_style = eLeaderStyle.dots;
					}
					else if ("dashed".Equals(ruleStyle))
					{
						_style = eLeaderStyle.dashes;
					}
					else if ("double".Equals(ruleStyle))
					{
						_style = eLeaderStyle.double_line;
					}
					else 
					{
						_style = eLeaderStyle.solid;
					}
				}
				else if ("dots".Equals(leaderPattern))
				{
					_style = eLeaderStyle.dots;
				}
				else if ("space".Equals(leaderPattern))
				{
					_style = eLeaderStyle.space;
				}
			}
			return _style;
		}

		public override HeightSource getHeightSource()
		{
			string valOfPattern = ((EnumProperty)get_p_leader_pattern()).getString(this);
			if ("use-content".Equals(valOfPattern))
			{
				return HeightSource.FontSize;
			}
			else
			{
				return HeightSource.FontSize;
			}
		}
		
		public override bool getIsWhitespace()
		{
			return false;
		}
		
		public override void calculateWidth(RenderingContext rc, InlineLevelNode previousOnLine) 
		{
			LeaderLengthProperty ibexLength = (LeaderLengthProperty)get_p_leader_length();
			
			int leaderLength = ibexLength.get(Ids.OPTIMUM).getMps(this);

			// With no cap (0), the optimum is used. With a cap, the optimum is used only if it is
			// shorter: a cap of 20000 and an optimum of 30000 leave allocation_ipd unchanged.
			if (_calculatedMaxWidth == 0 || _calculatedMaxWidth > leaderLength)
			{
				allocation_ipd = leaderLength; 
			} 
		}
		
		public override int recalculateWidth() 
		{
			return allocation_ipd;
		}

		public override int expandFirstCharBy(int increase)
		{
			// The offset replaces the previous one: with an old offset of 500 and an increase of
			// 800, allocation_ipd loses 500 and gains 800, a net rise of 300.
			allocation_ipd -= leading_alignment_offset;
			leading_alignment_offset = increase;
			allocation_ipd += increase;
			return increase;
		}

		public XY getStart()
		{
			XY startLocation = new XY(allocation_offset_left_edge, 0);

			eLeaderStyle style = getStyle();
			if (style == eLeaderStyle.solid
				|| style == eLeaderStyle.dashes
				|| style == eLeaderStyle.double_line)
			{
				// Solid, dashed and double rules start above_baseline away from the baseline,
				// while dots and space keep a y of zero.
				startLocation.ay -= above_baseline;

				int width = get_p_rule_thickness().getMps(this);
				//if even lines, adjust baseline down a bit so things don't get blurry
				if (width > 1000) 
				{
					// Thicknesses above 1000 subtract a further half of the thickness from ay: a
					// thickness of 2000 subtracts another 1000.
					startLocation.ay -= width/2;
				}
			}
			return startLocation;
		}

		public override int recalculateBlockProgressionDimension()
		{
			// The height comes from the optimum of the height trait, not from the font.
			allocation_block_progression_dimension = get_r_height().get(Ids.OPTIMUM).getMps(this);
			return allocation_block_progression_dimension;
		}


		public void reduceWidthTo(int mps, bool force)
		{
			// Sets both widths and records the value as the cap, so a later calculateWidth only
			// applies an optimum shorter than it.
			content_ipd = allocation_ipd = mps;
			_calculatedMaxWidth = mps;
		}

		public void setCalculatedMaxWidth(int mps)
		{
			_calculatedMaxWidth = mps;
		}

		public int getCalculatedMaxWidth()
		{
			return _calculatedMaxWidth;
		}

		public override IPDFWriter getWriter()
		{
			return new PDFFOLeaderWordWriter();
		}
		
		public override bool getNaturalLanguageBreaksKeepWithNext()
		{
			return false;
		}
		
		public override bool getNaturalLanguageBreaksKeepWithPrev()
		{
			return false;
		}

		/// <summary>
		/// When calculating how much space a leader needs on a line, we don't want to consider
		/// how long the leader might want to grow, so we ignore maximum and optimum settings.
		/// </summary>
		public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
		{
			if (HasProperty(Generated_Enums.PROPid_leader_length))
			{
				// Both widths take the leader-length value, so the line asks for exactly that
				// length. Without the property, the base calculation is used.
				AutoData ret = new AutoData();
				ret.longest_word_mps = get_p_leader_length().getMps(this);
				ret.all_words_mps = ret.longest_word_mps;
				return ret;
			}
			else return base.getCalculateAutoDataImpl(rc, depth);
		}
	}
}
