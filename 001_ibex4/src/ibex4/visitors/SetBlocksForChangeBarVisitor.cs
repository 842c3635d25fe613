/*
 * For each visited node, including formatted and inline content, this looks up the change bar
 * generation that applies to it and adds the node to every bar of that generation. The page's list
 * of change bars is passed along with each node.
 */
using ibex4.logging;
using ibex4.collections;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.renderer;
using ibex4.logical;

namespace ibex4.visitors {
internal class SetBlocksForChangeBarVisitor : VisitorWithStack {

	public SetBlocksForChangeBarVisitor(RenderingContext rc, ExtendedList<object> change_bars_appearing_on_page) {
		_rc = rc;
		_change_bars_appearing_on_page = change_bars_appearing_on_page;
	}

	public override bool getVisitFormattedElements() {
		return true;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	public override void visit(ObjectWithAttributes target) {
		int gen = target.getChangeBarPrevailingGeneration();
		// A node is skipped when it is outside any change bar, when the context has no generation
		// for its number, or when that generation has no bars.
		if (gen == ChangeBarGeneration.NO_CHANGE_BARS) {
			return;
		}
		ChangeBarGeneration node_bar_gen = _rc.getChangeBarGeneration(gen);
		if (node_bar_gen == null) {
			return;
		}
		if (node_bar_gen.empty()) {
			return;
		}
		node_bar_gen.addTargetToAllBars(target, _change_bars_appearing_on_page);
	}

	private RenderingContext _rc;
	private ExtendedList<object> _change_bars_appearing_on_page;
}
}
