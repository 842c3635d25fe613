using System;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.renderer;
using ibex4.xml;

namespace ibex4.reading.ps {
	/// <summary>
	/// The Scanahead reader does not assume control of the pagination, but
	/// is used by the scan-ahead operations to read ahead in the flow for
	/// specific elements that can have an impact on pagination such as static
	/// parts of the table that must be repeated.
	///
	/// It is different from the DynamicReader that updates the document even if the
	/// reading is 'lost', for instance if the reader stops at a required end without
	/// passing a commit point.
	/// </summary>
	class ScanaheadReader : FlowReader {
		bool _foundARetrieveTableMarker;

		public ScanaheadReader(RenderingContext renderingContext, IFIterator current_flow_iterator) : base(renderingContext) {
			this._rc = renderingContext;
			this._context.assembler = renderingContext.getAssembler();
			this._context.document = (FODocument_Implementation) renderingContext.getDocument();
			this._itr = new ScanAheadIterator(this._rc.getIntermediateFormat(), current_flow_iterator);
			this._context.current_itr = this._itr;
		}

		public bool getFoundARetrieveTableMarker() {
			return this._foundARetrieveTableMarker;
		}

		public override int advance(RenderingContext rc, int desiredElements) {
			int level = 0;
			int target_level = level;

			string element_name = null;

			bool terminate = false;

			while (this._itr != null && !terminate && this._itr.read()) {
				node_type nt = this._itr.getType();
				switch (nt) {
					case node_type.start_element:
						level++;
						element_name = this._itr.getName();
						if ("table-body".Equals(element_name)) {
							if (level == target_level + 2) {
								terminate = true;
								break;
							}
						}
						if ("retrieve-table-marker".Equals(element_name)) {
							this._foundARetrieveTableMarker = true;
							terminate = true;
						} else {
							break;
						}

						break;
					case node_type.end_element:
						level--;
						element_name = this._itr.getName();

						if ("table".Equals(element_name)) {
							if (level == target_level) {
								terminate = true;
							} else {
								// keep reading
							}
						} else {
							// keep reading
						}

						break;
				}
			}
			return 0;
		}

	}
}
