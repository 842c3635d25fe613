/*
 * Prefix function "label-end" that works out, in MPS units, where a list item's label ends. The
 * value is the reference area width, minus the list block's provisional distance between starts,
 * minus its indent start, minus start intrusion, plus its provisional label separation. The code
 * walks up from the container to the nearest reference area. On the way it records the closest
 * list block, which supplies these property values.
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
	class Function_LabelEnd: Operator
	{
		public Function_LabelEnd(): base(eTokenType.FN_LABEL_END, eOperatorClassification.prefix, 21, "label-end")
		{
		}
		public override void evaluate(ShiftReduceParser parser, OperandStack operands)
		{
			logical.ObjectWithAttributes target_obj = parser.getContainer();
			logical.ObjectWithAttributes lb=target_obj;
			logical.ObjectWithAttributes o=target_obj;
			// The walk stops at a reference area or at the topmost object. lb keeps the first list
			// block seen, or the container itself if the container is one or no list block exists.
			while (o != null && !(o is interfaces.AReferenceArea) && o.getParent() != null)
			{
				o = o.getParent();
				if (!(lb is formattingobjects.FOListBlock) && o is formattingobjects.FOListBlock)
				{
					lb = o;
				}
			}
			properties.Property provisional_distance_between_starts = lb.get(constants.Ids.PR_PROVISIONAL_DISTANCE_BETWEEN_STARTS);
			// content-start() of the closest ancestor list-block
			int start_content = lb.GetIndentStart();
			properties.Property provisional_label_separation = lb.get(constants.Ids.PR_PROVISIONAL_LABEL_SEPARATION);
			// whatever difference came about due to intrusions
			int max_intrusion = layout.LayoutManager.getMaxStartIntrusion(target_obj.getRC(), null, target_obj);
			if (lb != null)
			{
				max_intrusion = System.Math.Max(0, max_intrusion - lb.start_encroachment);
			}

			// If the walk ended at the top without finding a reference area, this is logged, but
			// the top object's width is still used.
			if (! (o is interfaces.AReferenceArea))
			{
				Logger.getLogger().severe("refarea is not a reference area");
			}
			int ws=o.content_ipd;
			if (ws <= 0)
			{
				Logger.getLogger().severe("width of reference area is <= 0");
				// A width of zero or less is logged and replaced by 300000.
				ws = 300000;
			}
			int sss = provisional_distance_between_starts.getMps(lb);
			int sm = provisional_label_separation.getMps(lb);
			// Example: width 400000, distance 72000, indent 20000, intrusion 0 and separation
			// 12000 give 400000 - 72000 - 20000 - 0 + 12000 = 320000.
			int z = ws - sss - start_content - max_intrusion + sm;
			Token t = new Token(eTokenType.NUMBER, constants.eUnits.MPS, "", (float)z);
			operands.push(t);
		}
	}
}
