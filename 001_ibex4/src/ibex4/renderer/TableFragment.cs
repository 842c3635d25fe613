using ibex4.logging;
using ibex4.collections;
using System.Collections.Generic;
using ibex4.formattingobjects;

namespace ibex4.renderer {
//a table fragment stores information about a part of a table that has appeared on a page
//the relevant part of the page is the table header and the table footer
internal class TableFragment {

	public int page_no;
	private ExtendedMap<string, ExtendedList<MarkerInfo>> m_markers = new ExtendedMap<string, ExtendedList<MarkerInfo>>();

	public void addMarker(string class_name, FOMarker marker, bool is_first, bool is_last) {
		ExtendedList<MarkerInfo> list = m_markers[class_name];
		if (list == null) {
			list = new ExtendedList<MarkerInfo>();
				m_markers.Add(class_name, list);
		}
		MarkerInfo info = new MarkerInfo(marker,is_first,is_last);
		list.push_back(info);
	}

	public ExtendedList<MarkerInfo> getMarkersForClassName(string class_name) {
		if (m_markers == null || m_markers.empty()) {
			return null;
		}
		if (!m_markers.ContainsKey(class_name)) {
			return null;
		}
		return m_markers[class_name];
	}

	public bool empty() {
		return (m_markers == null || m_markers.empty());
	}

	public void dump() {
		Logger.getLogger().info("dump of TableFragment for page " + page_no.ToString());
		if (!empty()) {
			foreach (KeyValuePair<string, ExtendedList<MarkerInfo>> e in m_markers) {
				Logger.getLogger().info("marker class name " + e.Key);
				ExtendedList<MarkerInfo> list = e.Value;
				for (int x = 0; x < list.size(); x++) {
					MarkerInfo info = (MarkerInfo)list.getAt(x);
					Logger.getLogger().info("info->marker->ono =" + info.marker.getObjectNumber());
				}
			}
		}
	}
}
}
