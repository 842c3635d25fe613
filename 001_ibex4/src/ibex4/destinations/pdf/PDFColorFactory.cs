/*
 * Converts colour strings from the formatting objects into component arrays for the PDF content
 * stream, and writes them with a colour operator. Both public methods go through the private
 * getColorVector, which trims and parses the string into RGB and/or CMYK. It then converts to the
 * wanted model, shades by the colour's modifier, clamps each component to 0..1 and rounds it. The
 * model comes from the document colour space in getColorVector and from the operator's first byte
 * in insertColorInstruction, so one colour gives three or four numbers depending on the caller. A
 * string that cannot be parsed becomes black.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ibex4.color;
using ibex4.constants;
using ibex4.logging;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// Turns FOColour values (named colours, #rgb, #rrggbb, rgb(), rgb-icc(), cmyk())
	/// into PDF colour vectors and writes the colour-setting operators (rg/RG for RGB,
	/// k/K for CMYK). Components are rounded to Settings.DecimalsOnRGBColor decimals.
	/// The modifier of a colour (darker/lighter shades used by 3D border styles) is
	/// applied to the vector.
	/// </summary>
	internal static class PDFColorFactory
	{
		/// <summary>
		/// Used when the rendering context or its settings are missing, or when the configured
		/// number of decimals is negative.
		/// </summary>
		private const int DEFAULT_DECIMALS = 3;

		/// <summary>
		/// Built once when the class is first used; the lookup ignores case, so "Navy" and "NAVY"
		/// find the same entry.
		/// </summary>
		private static readonly Dictionary<string, int> _named = makeNamedColours();

		/// <summary>
		/// Each value packs red, green and blue into bits 16..23, 8..15 and 0..7, which is how
		/// fromInt unpacks them.
		/// </summary>
		private static Dictionary<string, int> makeNamedColours()
		{
			Dictionary<string, int> m = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			// the 16 HTML/XSL colours
			m["black"] = 0x000000; m["silver"] = 0xC0C0C0; m["gray"] = 0x808080; m["white"] = 0xFFFFFF;
			m["maroon"] = 0x800000; m["red"] = 0xFF0000; m["purple"] = 0x800080; m["fuchsia"] = 0xFF00FF;
			m["green"] = 0x008000; m["lime"] = 0x00FF00; m["olive"] = 0x808000; m["yellow"] = 0xFFFF00;
			m["navy"] = 0x000080; m["blue"] = 0x0000FF; m["teal"] = 0x008080; m["aqua"] = 0x00FFFF;
			// further CSS colours
			m["grey"] = 0x808080; m["lightgray"] = 0xD3D3D3; m["lightgrey"] = 0xD3D3D3;
			m["darkgray"] = 0xA9A9A9; m["darkgrey"] = 0xA9A9A9; m["dimgray"] = 0x696969; m["dimgrey"] = 0x696969;
			m["gainsboro"] = 0xDCDCDC; m["whitesmoke"] = 0xF5F5F5; m["pink"] = 0xFFC0CB; m["lightpink"] = 0xFFB6C1;
			m["orange"] = 0xFFA500; m["darkorange"] = 0xFF8C00; m["magenta"] = 0xFF00FF; m["cyan"] = 0x00FFFF;
			m["brown"] = 0xA52A2A; m["gold"] = 0xFFD700; m["beige"] = 0xF5F5DC; m["ivory"] = 0xFFFFF0;
			m["khaki"] = 0xF0E68C; m["lavender"] = 0xE6E6FA; m["violet"] = 0xEE82EE; m["indigo"] = 0x4B0082;
			m["crimson"] = 0xDC143C; m["coral"] = 0xFF7F50; m["salmon"] = 0xFA8072; m["tomato"] = 0xFF6347;
			m["orangered"] = 0xFF4500; m["darkred"] = 0x8B0000; m["firebrick"] = 0xB22222; m["tan"] = 0xD2B48C;
			m["chocolate"] = 0xD2691E; m["sienna"] = 0xA0522D; m["wheat"] = 0xF5DEB3; m["linen"] = 0xFAF0E6;
			m["darkgreen"] = 0x006400; m["forestgreen"] = 0x228B22; m["seagreen"] = 0x2E8B57; m["lightgreen"] = 0x90EE90;
			m["limegreen"] = 0x32CD32; m["yellowgreen"] = 0x9ACD32; m["olivedrab"] = 0x6B8E23; m["darkolivegreen"] = 0x556B2F;
			m["darkblue"] = 0x00008B; m["mediumblue"] = 0x0000CD; m["royalblue"] = 0x4169E1; m["steelblue"] = 0x4682B4;
			m["lightblue"] = 0xADD8E6; m["skyblue"] = 0x87CEEB; m["lightskyblue"] = 0x87CEFA; m["deepskyblue"] = 0x00BFFF;
			m["dodgerblue"] = 0x1E90FF; m["cornflowerblue"] = 0x6495ED; m["cadetblue"] = 0x5F9EA0; m["midnightblue"] = 0x191970;
			m["slateblue"] = 0x6A5ACD; m["slategray"] = 0x708090; m["slategrey"] = 0x708090; m["lightslategray"] = 0x778899;
			m["darkslategray"] = 0x2F4F4F; m["darkcyan"] = 0x008B8B; m["turquoise"] = 0x40E0D0; m["aquamarine"] = 0x7FFFD4;
			m["lightcyan"] = 0xE0FFFF; m["darkmagenta"] = 0x8B008B; m["orchid"] = 0xDA70D6; m["plum"] = 0xDDA0DD;
			m["thistle"] = 0xD8BFD8; m["hotpink"] = 0xFF69B4; m["deeppink"] = 0xFF1493; m["mistyrose"] = 0xFFE4E1;
			m["lightyellow"] = 0xFFFFE0; m["lemonchiffon"] = 0xFFFACD; m["goldenrod"] = 0xDAA520; m["darkgoldenrod"] = 0xB8860B;
			m["honeydew"] = 0xF0FFF0; m["mintcream"] = 0xF5FFFA; m["azure"] = 0xF0FFFF; m["aliceblue"] = 0xF0F8FF;
			m["ghostwhite"] = 0xF8F8FF; m["snow"] = 0xFFFAFA; m["seashell"] = 0xFFF5EE; m["oldlace"] = 0xFDF5E6;
			m["floralwhite"] = 0xFFFAF0; m["antiquewhite"] = 0xFAEBD7; m["papayawhip"] = 0xFFEFD5; m["blanchedalmond"] = 0xFFEBCD;
			m["bisque"] = 0xFFE4C4; m["peachpuff"] = 0xFFDAB9; m["navajowhite"] = 0xFFDEAD; m["moccasin"] = 0xFFE4B5;
			m["cornsilk"] = 0xFFF8DC; m["palegreen"] = 0x98FB98; m["palegoldenrod"] = 0xEEE8AA; m["paleturquoise"] = 0xAFEEEE;
			m["powderblue"] = 0xB0E0E6; m["rosybrown"] = 0xBC8F8F; m["indianred"] = 0xCD5C5C; m["lightcoral"] = 0xF08080;
			m["darksalmon"] = 0xE9967A; m["lightsalmon"] = 0xFFA07A; m["saddlebrown"] = 0x8B4513; m["peru"] = 0xCD853F;
			m["burlywood"] = 0xDEB887; m["sandybrown"] = 0xF4A460; m["darkkhaki"] = 0xBDB76B; m["mediumseagreen"] = 0x3CB371;
			m["springgreen"] = 0x00FF7F; m["lawngreen"] = 0x7CFC00; m["chartreuse"] = 0x7FFF00; m["greenyellow"] = 0xADFF2F;
			m["darkviolet"] = 0x9400D3; m["darkorchid"] = 0x9932CC; m["blueviolet"] = 0x8A2BE2; m["mediumpurple"] = 0x9370DB;
			m["mediumorchid"] = 0xBA55D3; m["mediumvioletred"] = 0xC71585; m["palevioletred"] = 0xDB7093; m["rebeccapurple"] = 0x663399;
			return m;
		}

		/// <summary>
		/// The colour as the components of the document's colour space: r,g,b for RGB
		/// documents, c,m,y,k for CMYK documents; each 0..1.
		/// </summary>
		public static float[] getColorVector(RenderingContext rc, FOColour colour)
		{
			// A null context means RGB output.
			bool cmyk = rc != null && rc.getDocumentColorSpace() == eDocumentColorSpace.CMYK;
			return getColorVector(rc, colour, cmyk);
		}

		/// <summary>
		/// Writes " c1 c2 c3 op" (or four components for a CMYK operator) onto the
		/// current stream. The operator bytes decide the colour model: k/K are CMYK,
		/// anything else (rg/RG) is RGB.
		/// </summary>
		public static void insertColorInstruction(RenderingContext rc, FOColour colour, byte[] op)
		{
			// Nothing is written when any argument is missing, so the stream is left unchanged.
			if (rc == null || colour == null || op == null)
			{
				return;
			}
			// Only the first byte is checked, so "k" and "K" give four components, and "rg", "RG"
			// or any other operator gives three.
			bool cmyk = op.Length > 0 && (op[0] == (byte)'k' || op[0] == (byte)'K');
			float[] v = getColorVector(rc, colour, cmyk);
			// The same decimal count that getColorVector rounded with sets the digits written
			// here.
			int decimals = getDecimals(rc);
			// For red with rg, each component is written after a space and the operator between
			// spaces, giving a sequence like " 1 0 0 rg ".
			foreach (float f in v)
			{
				rc.space();
				rc.write(f, decimals);
			}
			rc.space();
			rc.write(op);
			rc.space();
		}

		private static int getDecimals(RenderingContext rc)
		{
			if (rc != null && rc.Settings != null && rc.Settings.DecimalsOnRGBColor >= 0)
			{
				return rc.Settings.DecimalsOnRGBColor;
			}
			return DEFAULT_DECIMALS;
		}

		private static float[] getColorVector(RenderingContext rc, FOColour colour, bool cmyk)
		{
			float[] rgb = null;
			float[] cmykv = null;
			string value = colour == null ? null : colour.getValue();
			if (value != null)
			{
				parse(value.Trim(), out rgb, out cmykv);
			}
			// Neither model was recognised; this includes a null colour and an empty value. A
			// warning is logged only for a non-null value that is not transparent, so transparent
			// colours fall to black without one.
			if (rgb == null && cmykv == null)
			{
				if (value != null && !colour.getIsTransparent())
				{
					Logger.getLogger().warning("unrecognised colour '" + value + "', black is used");
				}
				rgb = new float[] { 0f, 0f, 0f };
			}

			// A value parsed only in the other model is converted; rgb-icc with CMYK values
			// supplies both, and the one matching the target is used as it stands.
			float[] result;
			if (cmyk)
			{
				result = cmykv != null ? cmykv : rgbToCmyk(rgb);
			}
			else
			{
				result = rgb != null ? rgb : cmykToRgb(cmykv);
			}

			short modifier = colour == null ? (short)0 : colour.getModifier();
			if (modifier != 0)
			{
				result = applyModifier(result, modifier, cmyk);
			}

			// Clamping before rounding keeps results of conversion or shading, and components
			// above 1 given in a cmyk() string, inside 0..1.
			int decimals = getDecimals(rc);
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = (float)Math.Round(clamp(result[i]), decimals);
			}
			return result;
		}

		/// <summary>
		/// darker (negative modifier) or lighter (positive modifier) shade of a colour
		/// </summary>
		private static float[] applyModifier(float[] v, short modifier, bool cmyk)
		{
			// Shading is done in RGB: a CMYK vector is converted to RGB and back, and an RGB
			// vector is cloned so the array passed in is not changed.
			float[] rgb = cmyk ? cmykToRgb(v) : (float[])v.Clone();
			// Each step halves the distance to black or to white: with modifier -2, a component of
			// 0.8 becomes 0.4 and then 0.2; with +1, a component of 0.4 becomes 0.4 + 0.6 * 0.5 =
			// 0.7.
			for (int step = 0; step < Math.Abs((int)modifier); step++)
			{
				for (int i = 0; i < 3; i++)
				{
					if (modifier < 0)
					{
						rgb[i] = rgb[i] * 0.5f;
					}
					else
					{
						rgb[i] = rgb[i] + (1f - rgb[i]) * 0.5f;
					}
				}
			}
			return cmyk ? rgbToCmyk(rgb) : rgb;
		}

		private static float clamp(float f)
		{
			if (float.IsNaN(f) || f < 0f)
			{
				return 0f;
			}
			return f > 1f ? 1f : f;
		}

		private static float[] rgbToCmyk(float[] rgb)
		{
			// K is one minus the largest RGB component: rgb (1, 0.5, 0) gives k = 0 and c, m, y =
			// 0, 0.5, 1.
			float k = 1f - Math.Max(rgb[0], Math.Max(rgb[1], rgb[2]));
			// Pure black would make 1 - k zero in the divisions below, so it returns plain K
			// instead.
			if (k >= 1f)
			{
				return new float[] { 0f, 0f, 0f, 1f };
			}
			return new float[] {
				(1f - rgb[0] - k) / (1f - k),
				(1f - rgb[1] - k) / (1f - k),
				(1f - rgb[2] - k) / (1f - k),
				k };
		}

		/// <summary>
		/// The reverse mapping: (0, 0.5, 1, 0) gives back rgb (1, 0.5, 0).
		/// </summary>
		private static float[] cmykToRgb(float[] c)
		{
			return new float[] {
				(1f - c[0]) * (1f - c[3]),
				(1f - c[1]) * (1f - c[3]),
				(1f - c[2]) * (1f - c[3]) };
		}

		private static void parse(string value, out float[] rgb, out float[] cmyk)
		{
			rgb = null;
			cmyk = null;
			if (value.Length == 0)
			{
				return;
			}
			int named;
			// Named colours are tried before the other forms.
			if (_named.TryGetValue(value, out named))
			{
				rgb = fromInt(named);
				return;
			}
			// parseHex gets the digits after '#' and accepts only three or six of them; otherwise
			// it returns null.
			if (value[0] == '#')
			{
				rgb = parseHex(value.Substring(1));
				return;
			}
			string lower = value.ToLowerInvariant();
			int open = lower.IndexOf('(');
			int close = lower.LastIndexOf(')');
			// open <= 0 rejects a missing '(' and a '(' at the start with no function name; a ')'
			// before the '(' also fails. Text after the last ')' is ignored.
			if (open <= 0 || close < open)
			{
				return;
			}
			string fn = lower.Substring(0, open).Trim();
			// Arguments are cut from the trimmed original string rather than the lower-cased copy
			// and split on commas; arguments beyond those read below are ignored.
			string[] args = value.Substring(open + 1, close - open - 1).Split(',');
			if (fn == "rgb" && args.Length >= 3)
			{
				rgb = new float[] { parseComponent(args[0], 255f), parseComponent(args[1], 255f), parseComponent(args[2], 255f) };
			}
			else if (fn == "rgb-icc" && args.Length >= 3)
			{
				// rgb-icc(r, g, b, profile-name, c1, c2, ...): four values after a profile name are CMYK
				rgb = new float[] { parseComponent(args[0], 255f), parseComponent(args[1], 255f), parseComponent(args[2], 255f) };
				// args[3] is the profile name and is skipped; CMYK needs all four values at
				// indices 4..7.
				if (args.Length >= 8)
				{
					cmyk = new float[] { parseComponent(args[4], 1f), parseComponent(args[5], 1f), parseComponent(args[6], 1f), parseComponent(args[7], 1f) };
				}
			}
			else if ((fn == "cmyk" || fn == "device-cmyk") && args.Length >= 4)
			{
				cmyk = new float[] { parseComponent(args[0], 1f), parseComponent(args[1], 1f), parseComponent(args[2], 1f), parseComponent(args[3], 1f) };
			}
		}

		private static float[] fromInt(int rgb)
		{
			return new float[] { ((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f };
		}

		private static float[] parseHex(string hex)
		{
			int n;
			// Characters that are not hex digits make TryParse fail, so a value like "#12g" yields
			// null and the colour falls back to black.
			if (!int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out n))
			{
				return null;
			}
			// Each shorthand digit is repeated, which equals multiplying by 17: "#fa0" gives n =
			// 0xFA0, so r = 15, g = 10, b = 0, and the channels are 255, 170, 0. Multiplication
			// binds tighter than the shift.
			if (hex.Length == 3)
			{
				int r = (n >> 8) & 0xF;
				int g = (n >> 4) & 0xF;
				int b = n & 0xF;
				return fromInt((r * 17 << 16) | (g * 17 << 8) | (b * 17));
			}
			if (hex.Length == 6)
			{
				return fromInt(n);
			}
			return null;
		}

		/// <summary>
		/// a component given as a number (scaled by full_scale) or a percentage
		/// </summary>
		private static float parseComponent(string s, float full_scale)
		{
			s = s.Trim();
			bool percent = s.EndsWith("%");
			if (percent)
			{
				s = s.Substring(0, s.Length - 1).Trim();
			}
			double d;
			// An unparseable component becomes 0 instead of failing the whole colour.
			if (!double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return 0f;
			}
			// A percentage ignores full_scale: "50%" gives 0.5 in rgb() and cmyk() alike, while
			// "128" in rgb() gives 128 / 255, about 0.502, and "0.3" in cmyk() stays 0.3.
			return percent ? (float)(d / 100.0) : (float)(d / full_scale);
		}
	}
}
