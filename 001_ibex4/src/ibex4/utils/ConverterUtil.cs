using System;
using ibex4.logging;
using ibex4.renderer;
using ibex4.regularex;
using ibex4.constants;
namespace ibex4.utils{
/**
 * unit conversion constants
 */
internal class ConverterUtil
{
//metric points
public const int PTS_TO_MPS = 1000;
public const float PTS_TO_MPSf = 1000;

public const float PIXELS_PER_INCH = 96.0F;
/// <summary>
/// One pixel is 72/96 = 0.75 pt, which is 750 metric points at 1000 per point.
/// </summary>
public const float PX_TO_MPS = 750;
public const float PX_TO_MPSf = 750;

/// <summary>
/// 96/72 pixels per point.
/// </summary>
public const float PTS_TO_PX = 1.33333334f;
public const float MPS_TO_PX= 1 / 750.0f;

//picas
public const int PC_TO_MPS = 12000;
public const int PC_TO_PT = 12;
public const float PT_TO_PC = 1/12.0f;
public const float PC_TO_MPSf = 12000;

/// <summary>
/// A twip is 1/20 pt, which is 50 metric points.
/// </summary>
public const float MPS_TO_TWIPSf = 1/50.0f;

/// <summary>
/// 2.54 cm / 72 pt.
/// </summary>
public const float PTS_TO_CMf = 0.035277776f;

//conversions for inches on for metric points
public const int INCHES_TO_MPS = 72000;
public const float IN_TO_CMf = 2.54f;
public const float IN_TO_PTSf = 72;
public const int IN_TO_PTS = 72;

public const float PTS_TO_IN = 1/72.0f;

//other metric conversions to points  or metric points where it is simple
public const float MM_TO_PTS = 2.834467f;
public const float MM_TO_MPS = 2834.467f;

public const float CM_TO_MPS = 28344.67f;
public const float CM_TO_PTS = 28.34467f;
public const float MPS_TO_CM = 3.528e-05f;

public const float MPS_TO_PTS = 1/1000.0f;

//float version of mm method to match cnverter table
public const float MM_TO_MPSf = 2834.467f;

/**
 * Convert millimetres to METRIC POINTS
 */
public static int mmToMps(int mm)  
{
    // The cast truncates toward zero, e.g. 10 mm gives 28344.67, stored as 28344.
    return (int) (mm * MM_TO_MPSf);

}


}
}
