using System.Text;
using System.Text.RegularExpressions;
using ibex4.Tests.helpers;
using Xunit;

namespace ibex4.Tests.rules
{
	/// <summary>SVG shapes, an arc, a gradient and text drawn into a PDF form</summary>
	public class SvgTests
	{
		private const string SVG = "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"200\" height=\"100\" viewBox=\"0 0 200 100\">"
			+ "<defs><linearGradient id=\"g\" x1=\"0\" y1=\"0\" x2=\"1\" y2=\"0\"><stop offset=\"0\" stop-color=\"#ff0000\"/><stop offset=\"1\" stop-color=\"#0000ff\"/></linearGradient>"
			+ "<radialGradient id=\"r\"><stop offset=\"0\" stop-color=\"#ff0000\"/><stop offset=\"0.5%\" stop-color=\"#00ff00\"/><stop offset=\"1\" stop-color=\"#0000ff\"/></radialGradient></defs>"
			+ "<rect x=\"10\" y=\"10\" width=\"50\" height=\"30\" fill=\"url(#g)\" stroke=\"black\"/>"
			+ "<rect x=\"130\" y=\"60\" width=\"40\" height=\"30\" fill=\"url(#r)\"/>"
			+ "<circle cx=\"100\" cy=\"25\" r=\"15\" fill=\"#00ff00\"/>"
			+ "<path d=\"M 130 40 A 20 20 0 0 1 170 40 Z\" fill=\"none\" stroke=\"#ff00ff\" stroke-width=\"2\"/>"
			+ "<text x=\"10\" y=\"80\" font-family=\"Helvetica\" font-size=\"12\" fill=\"black\">Hello SVG</text></svg>";

		private const string NESTED = "<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" width=\"300\" height=\"150\" viewBox=\"0 0 300 150\" overflow=\"hidden\">"
			+ "<defs><text id=\"t\">Referenced</text><linearGradient id=\"v\" x1=\"0\" y1=\"0\" x2=\"0\" y2=\"1\"><stop offset=\"0\" stop-color=\"#ff0000\"/><stop offset=\"1\" stop-color=\"#0000ff\"/></linearGradient></defs>"
			+ "<path d=\"M 0 100 Q 50 150 100 100 T 200 100\" fill=\"none\" stroke=\"black\"/>"
			+ "<rect x=\"10\" y=\"10\" width=\"20\" height=\"20\" transform=\"translate (5,5)\"/>"
			+ "<rect x=\"40\" y=\"10\" width=\"20\" height=\"20\" transform=\"translate(10px)\"/>"
			+ "<path d=\"M 130 40 A 20 20 0 0 1 170 40 Z\" fill=\"url(#v)\"/>"
			+ "<svg x=\"50\" y=\"20\" width=\"100\" height=\"50\" viewBox=\"0 0 200 100\"><rect x=\"0\" y=\"0\" width=\"200\" height=\"100\" fill=\"#00ff00\"/></svg>"
			+ "<text x=\"10\" y=\"140\" font-family=\"Helvetica\" font-size=\"12\"><tref xlink:href=\"#t\"/></text></svg>";

		[Fact]
		public void ShapesGradientAndTextAreDrawnIntoTheForm()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block><fo:instream-foreign-object>" + SVG + "</fo:instream-foreign-object></fo:block>"));
			string form = null;
			string formDictionary = null;
			foreach (PdfStreams.Entry e in PdfStreams.all(pdf))
			{
				if (e.dictionary.Contains("/Subtype /Form"))
				{
					form = Encoding.Latin1.GetString(e.data);
					formDictionary = e.dictionary;
				}
			}
			Assert.NotNull(form);
			// the page draws the form
			Assert.Matches(@"/\w+ Do", string.Join(" ", pdf.pageContents()));
			string n = @"-?\d+(?:\.\d+)?";

			// the rectangle: its four corners, filled with the gradient pattern and stroked black
			Assert.Matches(@"/Pattern cs\s[^\n]*\n\s*/(\w+) scn[^\n]*\n\s*10 10 m\s+60 10 l.*60 40 l.*10 40 l.*h f", form);
			Assert.Matches(@"0 0 0 RG 1 w[^\n]*10 10 m\s+60 10 l.*h S", form);
			// the gradient: an axial shading from red to blue across the rectangle
			Assert.Matches(@"/ShadingType 2\s*/Coords \[10 10 60 10\]", pdf.raw);
			Assert.Matches(@"/C0 \[1 0 0\]\s*/C1 \[0 0 1\]", pdf.raw);
			Assert.Matches(@"/Pattern <<\s*/\w+ \d+ 0 R", formDictionary);
			// the radial gradient: its middle stop, given in percent, bounds the two colour steps
			Assert.Matches(@"/ShadingType 3", pdf.raw);
			Assert.Matches(@"/Bounds \[0\.005\]", pdf.raw);

			// the circle: four Bezier quarters through its top, left, bottom and right points, filled green
			Match circle = Regex.Match(form, @"0 1 0 rg 100 10 m((?:\s+" + n + @"){6} c){4} f");
			Assert.True(circle.Success, form);
			Assert.Matches(@"85 25 c.*100 40 c.*115 25 c.*100 10 c", circle.Value);

			// the arc (sweep 1, from 130,40 to 170,40) bulges through 150,20, then the path closes and is stroked
			Assert.Matches(@"1 0 1 RG 2 w[^\n]*130 40 m\s+" + n + " " + n + " " + n + " " + n + @" 150 20 c\s*" + n + " " + n + " " + n + " " + n + @" 170 40 c h S", form);

			// the text in a font of the form's resources, which points at a written font object
			Match tf = Regex.Match(form, @"/(\w+) 12(\.\d+)? Tf\s*BT[^\n]*\[\(Hello SVG\)\] TJ");
			Assert.True(tf.Success, form);
			Match font = Regex.Match(formDictionary, @"/Font <<\s*/" + tf.Groups[1].Value + @" (\d+) 0 R");
			Assert.True(font.Success, formDictionary);
			Assert.Matches(@"(?m)^" + font.Groups[1].Value + @" 0 obj\s*<<\s*/Type /Font\s*/Subtype /Type1\s*/BaseFont /Helvetica\b", pdf.raw);
		}

		[Fact]
		public void ClipNestedSvgTransformsSmoothCurveArcAndTrefAreDrawnInPlace()
		{
			Pdf pdf = Pdf.fromFO(Pdf.document("<fo:block><fo:instream-foreign-object>" + NESTED + "</fo:instream-foreign-object></fo:block>"));
			string form = null;
			foreach (PdfStreams.Entry e in PdfStreams.all(pdf))
			{
				if (e.dictionary.Contains("/Subtype /Form"))
				{
					form = Encoding.Latin1.GetString(e.data);
				}
			}
			Assert.NotNull(form);

			// the root's clip is the 225 x 112.5 point viewport, set before the scale from points to pixels
			Assert.Matches(@"q 0 0 225 112\.5\s+re W n\s*q 0\.75 0 0 0\.75 0 0 cm", form);
			// the smooth quadratic mirrors the control point of the one before it: a wave symmetric about y = 100
			Assert.Matches(@"0 100 m\s+33\.3333 133\.3333 66\.6667 133\.3333 100 100 c\s+133\.3333 66\.6667 166\.6667 66\.6667 200 100 c S", form);
			// a space before the parenthesis still moves the rectangle; a transform that cannot be read leaves it where it is
			Assert.Matches(@"q 1 0 0 1 5 5 cm\s*q\s*0 0 0 rg 10 10 m", form);
			Assert.Matches(@"0 0 0 rg 40 10 m", form);
			// the vertical gradient runs over the arc's bulge, from its top at y 20 down to its ends at y 40
			Assert.Matches(@"/ShadingType 2\s*/Coords \[130 20 130 40\]", pdf.raw);
			// the nested svg is clipped to its x, y, width and height and its content is moved to x, y
			Assert.Matches(@"q 50 20 100 50\s+re W n\s*q 1 0 0 1 50 20 cm", form);
			// the referenced text is drawn in the font size of the text that holds the tref
			Assert.Matches(@"/\w+ 12(\.\d+)? Tf\s*BT[^\n]*\[\(Referenced\)\] TJ", form);
		}
	}
}
