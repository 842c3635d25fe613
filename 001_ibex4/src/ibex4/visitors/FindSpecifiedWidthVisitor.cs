/*
 * Computes a minimum width from block-level nodes. It keeps the largest non-auto minimum or
 * optimum of their inline-progression-dimension, and for tables it also takes the sum of the
 * column-width values. The running maximum starts at zero and is read with getMinWidth after the
 * walk. Formatted elements are skipped, while inline content is visited.
 */
using System;
using ibex4.logging;
using ibex4.formattingobjects;
using ibex4.constants;
using ibex4.collections;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.renderer;
using ibex4.properties.compound;
using ibex4.formattingobjects.tables;
using ibex4.logical;

namespace ibex4.visitors {

internal class FindSpecifiedWidthVisitor : VisitorWithStack {

public FindSpecifiedWidthVisitor(RenderingContext rc) {
	_rc = rc;
}

public override bool getVisitFormattedElements() {
	return false;
}

public override bool getVisitInlineContent() {
	return true;
}

public int getMinWidth() {
	return _min_width;
}


public override void visit(ObjectWithAttributes target) {
	if (target == null) {
		return;
	}
	if (target is BlockLevelNode) {
		if (target.GetHasProperty(Ids.INLINE_PROGRESSION_DIMENSION)) {
			InlineProgressionDimensionProperty p = (InlineProgressionDimensionProperty)target.get(Ids.INLINE_PROGRESSION_DIMENSION);
			Property min = p.get(Ids.MINIMUM);
			Property max = p.get(Ids.OPTIMUM);
			if (!min.getIsAuto(target)) {
				int mps = min.getMps(target);
				_min_width = Math.Max(mps, _min_width);
			}
			if (!max.getIsAuto(target)) {
				int mps = max.getMps(target);
				_min_width = Math.Max(mps, _min_width);
			}
		}
		if (target is FOTable) {
			FOTable t = (FOTable)target;
			ExtendedList<object> list = t.getColumns();
			if (!ExtendedList<object>.empty(list)) {
				// Columns without a column-width add nothing, so columns of 20000, 30000 and one
				// unset give 50000, which is then compared against the current maximum.
				int sum = 0;
				foreach(FOTableColumn c in list) {
					if (c.GetHasProperty(Ids.COLUMN_WIDTH)) {
						sum += c.get(Ids.COLUMN_WIDTH).getMps(target);
					}
				}
				_min_width = Math.Max(_min_width, sum);
			}
		}
	}
}

private RenderingContext _rc;
private int _min_width;
}
}
