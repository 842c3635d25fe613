/*
 * Holds a list of colours and a list of float positions, both created empty.
 */
using ibex4.formattingobjects;

namespace ibex4.svg
{
	class SvgColorBlend
	{
		public ExtendedList<object> colors = new ExtendedList<object>();
		public ExtendedList<float> positions = new ExtendedList<float>();
	}
}
