/*
 * Writes numbers to the rendering context, either as given or divided by 1000 and optionally
 * rounded to a set number of decimals; values whose magnitude is below SMALLEST_SIGNIFICANT_VALUE
 * are written as zero. A PDFReal holds one int, long or float stored as a float, and writeAsPDF
 * writes it unscaled through the float overload.
 */
using System;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.properties;
using ibex4.renderer;
using ibex4.properties.generated;
using ibex4.visitors;
using ibex4.collections;
using ibex4.logging;

namespace ibex4.destinations.pdf {
internal class PDFReal : IWriteableAsPDF {

/// <summary>
/// Magnitudes below this, such as 0.000004f, are replaced by 0 before writing, so tiny float
/// residues come out as zero.
/// </summary>
public const float SMALLEST_SIGNIFICANT_VALUE = 0.00001f;

public static void getBytesFromMps(RenderingContext rc, int f) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write((float)(f / 1000f));
}

public static void getBytesFromMps(RenderingContext rc, float f) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write((float)(f / 1000f));
}

/// <summary>
/// With f = 1234 and rounding = 2, 1234 / 1000 gives 1.234, which rounds to 1.23 before it is
/// written.
/// </summary>
public static void getBytesFromMps(RenderingContext rc, int f, int rounding) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write((float)Math.Round((f / 1000.0f), rounding));
}

public static void getBytesFromMps(RenderingContext rc, float f, int rounding) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write((float)Math.Round((f / 1000.0f), rounding));
}

public static void getBytes(RenderingContext rc,long f) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write(f);
}

public static void getBytes(RenderingContext rc, float f) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write(f);
}

public static void getBytes(RenderingContext rc, float f, int decimals) {
	if (Math.Abs(f) < SMALLEST_SIGNIFICANT_VALUE) {
		f = 0;
	}
	rc.write(f, decimals);
}
    
	private float value;

	public PDFReal(int _n) {
		value = _n;
	}

	public PDFReal(long _n) {
		value = _n;
	}

	public PDFReal(float _n) {
		value = _n;
	}

	public void writeAsPDF(RenderingContext rc) {
		getBytes(rc,value);
		return;
	}

}
} //end of package
