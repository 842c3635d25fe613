using ibex4.logging;
using ibex4.logical;
using ibex4.collections;
using ibex4.renderer;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using System.Collections.Generic;

namespace ibex4.visitors {
internal class MarkerCommitVistor : VisitorWithStack {

	public MarkerCommitVistor(RenderingContext rc, int pageno) {
		_physical_page_number = pageno;
		_rc = rc;
	}

	public override bool getVisitFormattedElements() {
		return true;
	}

	public override bool getVisitInlineContent() {
		return true;
	}

	public override void visit(ObjectWithAttributes target) {
		if (target == null) {
			return;
		}
		//each marker knows what pages it has been placed on
		//each area knows hash->list for markers
		//hash is class name, list is list of seen markers with the class name in order seen on page
		ExtendedMap<object, object> markers = target.getMarkers();
		if (ExtendedMap<object, object>.empty(markers)) {
			return;
		}
		//get the table fragment
		FOTable table = getContainingTable();
		TableFragment fragment = null;
		if (table != null) {
			int table_id = table.getTableId();
			fragment = (TableFragment)_fragments.getObject(table_id);
			if (fragment == null) {
				fragment = new TableFragment();
				_rc.addTableFragment(table_id, fragment);
				fragment.page_no = _physical_page_number;
				_fragments.setObject(table_id, fragment);
			}
		}
		foreach (KeyValuePair<object, object> e in markers) {
			ExtendedList<object> list = (ExtendedList<object>)e.Value;
			foreach (FOMarker o in list) {
				_rc.addMarkerOccurrence(target, o, _physical_page_number);
				o.updatePlacedPages(_physical_page_number);
				if (fragment != null) {
					fragment.addMarker((string)e.Key, o, target.getIsFirst(), target.getIsLastPart());
				}
			}//end for
		}//end foreach
	}//end function visit

	private ExtendedMap<int,TableFragment> _fragments = new ExtendedMap<int, TableFragment>();

	private int _physical_page_number;
	private RenderingContext _rc;
}
}
