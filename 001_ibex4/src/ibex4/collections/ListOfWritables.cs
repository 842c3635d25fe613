using System;

using ibex4.formattingobjects;

namespace ibex4.collections
{
	/// <summary>
	/// The objects (runs, paths, images, clipping pushes and pops, transforms...) to be
	/// written, in order, to the content stream of a PDF page at one z-index.
	/// </summary>
	internal class ListOfWritables : ExtendedList<object>
	{
		public ListOfWritables() : base()
		{
		}
	}
}
