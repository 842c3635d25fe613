using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.layout;
using ibex4.logical;
using ibex4.logging;
using ibex4.regions;
using ibex4.properties;
using ibex4.properties.bases;
using ibex4.renderer;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.parser2;

namespace ibex4.parser2
{
	/// <summary>
	/// <para>Represents a MathPrecedence. MathPrecedence are used when determining
	/// how expressions such as 33mm + 2cm * 7.</para>
	/// Created on Wednesday, May 11, 2005.
	/// </summary>
	internal abstract class MathPrecedence
	{
		/// <summary>
		/// Higher values bind tighter. The parser shifts an incoming operator only when the one on
		/// the stack has a lower value. Operators pass these numbers as literals.
		/// </summary>
		public const int IRRELEVANT = 1;

		public const int PLUS_MINUS = 4;

		public const int TIMES_DIVIDE = 11;
        
        public const int MATH_FUNC = 17;
        
        public const int FO_FUNC = 21;
     }
}
