using System;

using ibex4.intermediateformat;

namespace ibex4.collections
{
	/// <summary>
	/// Selects, among the sub-headers of a page-sequence header of the intermediate format,
	/// those of fo:flow and fo:static-content.
	/// </summary>
	internal class SelectorFlowAndStaticContentHeaders : ListSelector
	{
		public SelectorFlowAndStaticContentHeaders()
		{
		}

		public override bool include_in_subset(object test)
		{
			IntermediateFormatHeader header = test as IntermediateFormatHeader;
			return header != null
				&& (header.type == header_type.flow || header.type == header_type.static_content);
		}
	}
}
