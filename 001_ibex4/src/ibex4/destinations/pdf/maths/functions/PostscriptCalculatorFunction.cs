/*
 * Builds a PDF function dictionary of type 4 whose body is a data stream. The constructor stores
 * the domain, range and stream. addEntries always writes type 4, then the domain, the range, and
 * finally the stream with its length, in that order.
 */
using System.Text;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.destinations.pdf.primitives;

namespace ibex4.destinations.pdf.maths.functions {

	//NOT REQUIRED BY PDF SO FAR
   		internal class PostscriptCalculatorFunction : AbstractFunction {



		public PostscriptCalculatorFunction(int theFunctionType, 
			ExtendedList<object> domain, ExtendedList<object> range, StringBuilder functionDataStream)  {
			_functionDataStream = functionDataStream;
			_domain = domain;
			_range = range;
		}




		// type is always 4
		protected override void addEntries(RenderingContext rc) {
			addEntry(Names.FUNCTION_TYPE, new PrimitiveInteger(4));
			appendDomain();
			appendRange();
			appendStreamAndLength(rc);

		}

	}


}
