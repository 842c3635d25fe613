/*
 * Writes an inline container by dispatching its block-level aspect, if it has one, to
 * WriterFactory after collecting ids and index keys; anything that is not an FOInlineContainer is
 * ignored.
 */
using ibex4.collections;
using epass_type = ibex4.constants.epass_type;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.utils;
using ibex4.xml;

namespace ibex4.destinations.pdf.writers {
    internal class PDFFOInlineContainerWriter : WordWithBorderWriter,IPDFWriter {
        public override void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type) {
            if (!(obj is FOInlineContainer)) return;
            FOInlineContainer ic = (FOInlineContainer)obj;
            collectIdsAndIndexKeys(adapter,stack,tstack,ic,add_objects);
            BlockLevelAspect bla = ic.getBlockLevelAspect();
            if (bla!=null) {
                // The aspect is drawn offset by the container's allocation left and top edges; the
                // transform and area-stack pushes are popped in reverse, leaving both stacks
                // balanced.
                Transform pairs_with_p51 = TransformationHelper.makeTransform(tstack,bla,ic.allocation_offset_left_edge, ic.allocation_offset_top_edge);
                tstack.push(pairs_with_p51);
                stack.push((ObjectWithAttributes)bla);
                WriterFactory.write(adapter,stack,tstack,bla,add_objects,pass_type);
                stack.pop();
                tstack.pop();
            }
        }
    }
}
