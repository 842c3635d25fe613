using System;
using ibex4.destinations.pdf;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.destinations;
using ibex4.properties.compound;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.formattingobjects {

internal class FOMarker : ObjectWithAttributes {

	public FOMarker(RenderingContext rc) : base(rc) {
	}

	public void setContainingPageSequenceObjectNumber(long ono) {
		_containing_page_sequence_object_number = ono;
	}

	public long getContainingPageSequenceObjectNumber() {
		return _containing_page_sequence_object_number;
	}

	public FOMarker setByteOffset(long off) {
		_byte_offset = off;
		return this;
	}

	public long getByteOffset() {
		return _byte_offset;
	}

	public void updatePlacedPages(int logicalPageNumber) {
		if (!_marker_has_been_placed) {
			_last_page_the_area_containing_the_marker_is_on = logicalPageNumber;
			_first_page_the_area_containing_the_marker_is_on = logicalPageNumber;
			_marker_has_been_placed = true;
		}
		else {
			_last_page_the_area_containing_the_marker_is_on = Math.Max(_last_page_the_area_containing_the_marker_is_on, logicalPageNumber);
		}
	}

	public bool getHasBeenPlaced() {
		return _marker_has_been_placed;
	}

	//true for the page the marker began on
	public bool getStartsOnPage(int pno) {
		if (_marker_has_been_placed) {
			if (_first_page_the_area_containing_the_marker_is_on == pno) {
				return true;
			}
		}
		return false;
	}

	//true for all pages the marker has been placed on
	public bool getIsOnPage(int pno) {
		if (_marker_has_been_placed) {
			if (_first_page_the_area_containing_the_marker_is_on <= pno && 
				_last_page_the_area_containing_the_marker_is_on >= pno) {
				return true;
			}
		}
		return false;
	}

	//returns true for the page the marker ended on
	public bool getEndsOnPage(int pno) {
		if (_marker_has_been_placed) {
			if (_last_page_the_area_containing_the_marker_is_on == pno) {
				return true;
			}
		}
		return false;
	}

	//true for the page the marker starts on and all pages after it
	public bool getStartsOnOrBeforePage(int pno) {
		if (_marker_has_been_placed) {
			if (_first_page_the_area_containing_the_marker_is_on <= pno) {
				return true;
			}
		}
		return false;
	}

	//only returns true for a page AFTER the page the marker began on
	public bool getStartsBeforePage(int pno) {
		if (_marker_has_been_placed) {
			if (_first_page_the_area_containing_the_marker_is_on < pno) {
				return true;
			}
		}
		return false;
	}

	public int getFirstPlacedPage() {
		return _first_page_the_area_containing_the_marker_is_on;
	}

	public int getLastPlacedPage() {
		return _last_page_the_area_containing_the_marker_is_on;
	}

	private long _containing_page_sequence_object_number;
	private long _byte_offset;
	private bool _marker_has_been_placed;

	//markers can overlap pages, this holds the oldest page that the marker has been placed on
	private int _first_page_the_area_containing_the_marker_is_on;

	//this holds the newest page that the marker has been placed on
	private int _last_page_the_area_containing_the_marker_is_on;
}
}
