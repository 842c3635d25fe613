using System;
using ibex4.logging;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.renderer {

internal class ChangeBarGeneration {

	public int generation;

	public bool empty() {
		return ExtendedList<object>.empty(_bars);
	}

	/// <summary>
	/// Every bar still open gets the target; the page list gets each bar at most once, however many
	/// targets are added.
	/// </summary>
	public void addTargetToAllBars(ObjectWithAttributes target, ExtendedList<object> change_bars_appearing_on_page) {
		if (!empty()) {
			foreach (ChangeBar b in _bars) {
				b.addBlock(target);
				if (change_bars_appearing_on_page != null) {
					if (!change_bars_appearing_on_page.contains(b)) {
						change_bars_appearing_on_page.push_back(b);
					}
				}
			}//end foreach
		}//end not empty
	}

	public void addBar(ChangeBar bar) {
		_bars.push_back(bar);
	}

	public void addBars(ExtendedList<object> others) {
		if (!ExtendedList<object>.empty(others)) {
			_bars.add_range(others);
		}
	}

	/// <summary>
	/// Nothing is copied when other is null or has no bars.
	/// </summary>
	public void addBars(ChangeBarGeneration other) {
		if (other == null || other.empty()) {
			return;
		}
		//		adds references to change bars to list, does not duplicate them
		//		then when change bar-end is hit we can just find the last change bar in the list
		//		with the same id and use it
		_bars.add_range(other._bars);
	}

	/// <summary>
	/// Scans from the end so the most recently added bar with the same change-bar-class is closed.
	/// Only that one bar is removed. An end with no matching id is ignored silently. An empty list
	/// only logs a warning.
	/// </summary>
	public void remove(ObjectWithAttributes end) {
		if (empty()) {
			Logger.getLogger().warning("found a change-bar-end at " + end.getXMLLocation() + " cannot find matching change-bar-begin");
			return;
		}
		//get id attribute
		string id = end.get(Ids.CHANGE_BAR_CLASS).getSpecifiedWithUnits();
		for (int x=_bars.size()-1; x >=0; x--) {
			ChangeBar cb = (ChangeBar)_bars.getAt(x);
			string id2 = cb.get(Ids.CHANGE_BAR_CLASS).getSpecifiedWithUnits();
			if (id.Equals(id2)) {
				_bars.remove(cb);
				break;
			}
		}
	}
	private ExtendedList<object> _bars = new ExtendedList<object>();

	public void clearChangeBarBlockLists() {
		if (ExtendedList<object>.empty(_bars)) {
			return;
		}
		foreach (ChangeBar cb in _bars) {
			cb.clearBlocksList();
		}
	}

	public const int NO_CHANGE_BARS = -1;
}
}
