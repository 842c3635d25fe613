/*
 * Prefix function "body-start" that works out, in MPS units, where a list item's body starts: the
 * list block's indent start, plus its provisional distance between starts, plus any start-side
 * intrusion. The list block comes from the container, or, for a footnote, from the footnote's
 * closest ancestor list block. With no list block, only the intrusion counts.
 */
using constants=ibex4.constants;
using Logger = ibex4.logging.Logger;
using formattingobjects=ibex4.formattingobjects;
using helpers=ibex4.utils.helpers;
using interfaces=ibex4.interfaces;
using layout=ibex4.layout;
using logical=ibex4.logical;
using properties=ibex4.properties;

namespace ibex4.parser2
{
	class Function_BodyStart: Operator
	{
		public Function_BodyStart(): base(eTokenType.FN_BODY_START, eOperatorClassification.prefix, 21, "body-start")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			// The container must be non-null here, because it is dereferenced without a check.
			logical.ObjectWithAttributes target_obj = parser.getContainer();
			logical.ObjectWithAttributes lb  = target_obj.getContainingListBlock(parser.getPropertyBeingParsed());
			int start_content = 0;
			int start_margin=0;
			if (lb == null)
			{
				if (target_obj is ibex4.formattingobjects.FOFootnote)
				{
					ibex4.formattingobjects.FOFootnote fn = (ibex4.formattingobjects.FOFootnote)target_obj;
					lb = fn.getClosestAncestorListBlock();
				}
			}
			if (lb != null)
			{
				properties.Property provisional_distance_between_starts = lb.get(constants.Ids.PR_PROVISIONAL_DISTANCE_BETWEEN_STARTS);
				start_margin = provisional_distance_between_starts.getMps(lb);
				start_content = lb.GetIndentStart();
			}
			int start_intrusion = layout.LayoutManager.getMaxStartIntrusion(target_obj.getRC(), null, target_obj);
			if (lb != null)
			{
				// Intrusion already counted in the list block's start_encroachment is taken off,
				// and the result is clamped so it never goes below zero.
				start_intrusion = System.Math.Max(0, start_intrusion - lb.start_encroachment);
			}
			// Example: indent 10000, distance 24000, intrusion 5000 and encroachment 2000 give
			// 10000 + 24000 + (5000 - 2000) = 37000.
			int body_start = start_content + start_intrusion + start_margin;
			Token result = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", (float)body_start);
			operands.push(result);
		}
	}
}
