using System;

using ibex4.logical;

namespace ibex4.collections
{
	/// <summary>
	/// Selects the children that take part in the normal flow: everything except block
	/// containers positioned absolutely (or fixed) by the user.
	/// </summary>
	internal class SelectorExcludingAbsolutelyPositionedBlockContainers : ListSelector
	{
		public SelectorExcludingAbsolutelyPositionedBlockContainers()
		{
		}

		public override bool include_in_subset(object test)
		{
			ObjectWithAttributes owa = test as ObjectWithAttributes;
			if (owa == null)
				return true;

			return !owa.getIsAbsolutelyPositioned();
		}
	}
}
