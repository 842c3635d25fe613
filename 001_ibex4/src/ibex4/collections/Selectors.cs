using System;

namespace ibex4.collections
{
	/// <summary>
	/// Shared instances of the list selectors that hold no state.
	/// </summary>
	internal static class Selectors
	{
		private static readonly ListSelector _excludingAbsolutelyPositionedBlockContainers
			= new SelectorExcludingAbsolutelyPositionedBlockContainers();

		/// <summary>
		/// Selects the children in the normal flow, leaving out absolutely positioned block containers.
		/// </summary>
		public static ListSelector selectorExcludingAbsolultelyPositionBlockContainers
		{
			get
			{
				return _excludingAbsolutelyPositionedBlockContainers;
			}
		}
	}
}
