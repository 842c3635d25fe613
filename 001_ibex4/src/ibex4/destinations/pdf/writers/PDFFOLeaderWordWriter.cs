/*
 * Writes a leader in two parts: background and borders sized to the leader-pattern-width, and a
 * pattern drawn by a factory chosen by leader style. Around the background and border passes, the
 * leader's allocation and content bpd are temporarily replaced with the pattern width. The stored
 * values are restored after each pass, so the pattern factories see the original dimensions.
 */
using ibex4.collections;
using ibex4.destinations.pdf.leaderwriters;
using epass_type = ibex4.constants.epass_type;
using eLeaderStyle = ibex4.constants.eLeaderStyle;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.utils;

namespace ibex4.destinations.pdf.writers {
    internal class PDFFOLeaderWordWriter : WordWithBorderWriter {
        public override void write(WriterAdapter adapter, AreaStack stack
            , TransformationStack tstack, object obj, bool add_objects, epass_type pass_type) {

            // do the writing
            if (!(obj!=null && adapter!=null && obj is FOLeader)) return;
            RenderingContext rc = adapter.getRC();
            if (rc==null) return;
            LogicalPage page = rc.getLogicalPage();
            if (page==null) return;

            FOLeader fo_leader = (FOLeader)obj;
            XY leader_start = fo_leader.getStart();

            int bpd_store = fo_leader.@get(Property.LEADER_PATTERN_WIDTH).getMps(fo_leader);
            int allocated_bpd_store = fo_leader.allocation_block_progression_dimension;
            int content_bpd_store = fo_leader.content_block_progression_dimension;
            
            // Content bpd is set equal to the new allocation bpd, so both use the pattern width
            // during the background pass.
            fo_leader.allocation_block_progression_dimension = bpd_store;
            fo_leader.content_block_progression_dimension = fo_leader.allocation_block_progression_dimension;
            Transform old_perspective = tstack.peek();
            // For example, a start ay of 3000 and a pattern width of 2001 give -(3000+1000) =
            // -4000, since bpd_store/2 is integer division.
            Transform new_perspective = TransformationHelper.makeTransform(tstack,fo_leader,0,-(leader_start.ay+bpd_store/2)); // move to halfway up the bpd and anchor from there
            tstack.push(new_perspective);
            writeBackgroundOnly(adapter,stack,tstack,fo_leader,add_objects);
            tstack.pop();

            fo_leader.allocation_block_progression_dimension = allocated_bpd_store;
            fo_leader.content_block_progression_dimension = content_bpd_store;

            eLeaderStyle leader_style = fo_leader.getStyle();
            SegmentListWrapper r1 = null;
            ExtendedList<object> r2 = null;
            // Dots and space yield a list of PCDATA written one by one. Dashes, double_line and
            // default, which covers any other style, yield one SegmentListWrapper, written only if
            // non-null. Every piece is written with the normal pass type, whatever pass_type was
            // passed in.
            switch (leader_style) {
            case eLeaderStyle.dots:
                DotFactory df = new DotFactory();
                r2 = df.getWritableGraphics(stack,tstack,fo_leader,rc,page);
                foreach (PCDATA pcdata in r2) WriterFactory.write(adapter,stack,tstack,pcdata,add_objects,epass_type.normal);
                break;
            default:
                r1 = RuleFactory.getWritableGraphics(fo_leader,rc,false); // false==not double_line
                if (r1!=null) WriterFactory.write(adapter,stack,tstack,r1,add_objects,epass_type.normal);
                break;

            case eLeaderStyle.dashes:
                r1 = DashFactory.getWritableGraphics(fo_leader,rc);
                if (r1!=null) WriterFactory.write(adapter,stack,tstack,r1,add_objects,epass_type.normal);
                break;

            case eLeaderStyle.double_line:
                r1 = RuleFactory.getWritableGraphics(fo_leader,rc,true);
                if (r1!=null) WriterFactory.write(adapter,stack,tstack,r1,add_objects,epass_type.normal);
                break;
            case eLeaderStyle.space:
                SpaceFactory sf = new SpaceFactory();
                r2 = sf.getWritableGraphics(stack,tstack,fo_leader,rc,page);
                foreach (PCDATA pcdata in r2) WriterFactory.write(adapter,stack,tstack,pcdata,add_objects,epass_type.normal);
                break;
            }
            // Same swap as for the background, and new_perspective is reused so borders line up
            // with it; the values are restored again afterwards.
            fo_leader.allocation_block_progression_dimension = bpd_store;
            fo_leader.content_block_progression_dimension = fo_leader.allocation_block_progression_dimension;
            tstack.push(new_perspective);
            writeTransformedBorders(adapter,stack,tstack,fo_leader,add_objects);
            tstack.pop();

            fo_leader.allocation_block_progression_dimension = allocated_bpd_store;
            fo_leader.content_block_progression_dimension = content_bpd_store;
        }

    }
}
