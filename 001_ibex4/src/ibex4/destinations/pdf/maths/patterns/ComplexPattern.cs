/*
 * Abstract base for PDF pattern dictionaries. writeAsPDF sets /Type /Pattern, lets the subclass
 * add its own entries through addChildEntries, then passes control to the base writer.
 * getInvocationInstruction selects this pattern by its generated name.
 */
using System.Text;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.maths.shading;
using ibex4.renderer;
using ibex4.formattingobjects;

namespace ibex4.destinations.pdf.maths.patterns
{
	abstract class ComplexPattern : MathObject
	{
	    protected ResourcesDictionary _resources = null;
	    protected int _patternType = 2;
	    protected int _paintType = 2;
	    protected int _tilingType = 1;
	    protected ExtendedList<object> _bbox;
	    protected AbstractShadingPattern _shading;
	    protected double _xStep = -1;
	    protected double _yStep = -1;

	    protected ExtendedList<object> _xUID;

	    protected ExtendedList<object> _matrix;

		protected StringBuilder _patternDataStream;

		abstract protected void addChildEntries(RenderingContext rc);

		public string getInvocationInstruction(bool fillNotStroke)
		{
			if (fillNotStroke)
			{
				// Lowercase cs/scn set the fill colour space and colour, and uppercase CS/SCN set
				// the stroke colour space and colour.
				return "/Pattern cs /" + this.getNamedPDFObjectName() + " scn \n";
			}
			else
			{
				return "/Pattern CS /" + this.getNamedPDFObjectName() + " SCN \n";
			}
		}

		public override void writeAsPDF(RenderingContext rc)
		{
			addEntry(Names.TYPE, Names.PATTERN);
			addChildEntries(rc);
			base.writeAsPDF(rc);
		}
	}
}
