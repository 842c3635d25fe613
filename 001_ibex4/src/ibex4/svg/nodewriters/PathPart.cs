using System;
using System.Collections.Generic;

using ibex4.logging;
using ibex4.utils.helpers;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// Parses one path segment. args holds the whole segment with the command letter at index 0, so
	/// every parser starts at position 1.
	/// </summary>
	internal class PathPart
	{
		public char command;
		public string args;

		/// <summary>
		/// Skips any run of commas and whitespace. It is called before every value, so separators
		/// are optional and may repeat.
		/// </summary>
		void AdvanceCommaOrWS( ref int pos)
		{
		// When the command is soon followed by a whitespace or comma, but that whitespace or comma is not directly after the 'M' or 'L' letter
			while(pos < args.Length && (args[pos] == ',' || char.IsWhiteSpace(args[pos])) ) { 
				pos ++;
			}
		}

		/// <summary>
		/// Reads the longest numeric token at pos and leaves pos on the first unused character. A
		/// '-' is accepted only first or after 'e', and only one '.' is allowed, so "-1.5.5" reads
		/// -1.5 and stops at the second '.'. Throws when no numeric character is at pos, and the
		/// callers rely on that to end their loops.
		/// </summary>
		float ReadFloat( ref int pos)
		{
			string s = "";
			while ( pos < args.Length)
			{
				char c = args[pos];

				if ( c >= '0' && c <= '9') 
				{
					s += c.ToString();

				} else
				if ( c == '-') 
				{
					if ( s.Length > 0 && s[s.Length-1] == 'e')
					{
						s+=c.ToString();
					}
					else
					{
						if ( s.Length > 0) { break; }
						s="-";
						//can only be first character, or in middle after 'e'
					}

				} else
				if ( c == '.') 
				{
					if ( s.IndexOf('.') == -1) 
					{
						s+=c.ToString();
					}
					else
					{
						if ( s.Length > 0) { break; }
						s=".";
						//can only appear once, or can only be first character
					}
				} else
				if ( c == 'e') 
				{
					s+=c.ToString();

				}
				else
				{
					break;			
				}
				pos++;
			}

			if ( s.Length > 0) 
			{
				return SvgRect.parseToFloat(s);
			}
			throw new Exception("failed to parse float");
		}

		/// <summary>
		/// A flag is a single '0' or '1' and needs no separator, so "11" reads as two flags. Throws
		/// at end of input or on any other character.
		/// </summary>
		bool ReadFlag( ref int pos)
		{
			if (pos >= args.Length) { throw new Exception("failed to parse flag, at end of input"); }

			if ( args[pos] == '0') { pos ++; return false; }

			if ( args[pos] == '1') { pos ++; return true; }

			throw new Exception("failed to parse flag, value is not 1 or 0");
		}

		public struct Args_MoveTo
		{
			public float x;
			public float y;
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase M (absolute)
		/// lowercase m (relative)
		/// </summary>
		public List<Args_MoveTo> ParseM ()
		{
			// Reads x,y pairs until input ends or a read throws. A half-read pair is dropped and
			// earlier pairs are kept. A trailing comma ends the loop through the exception, so it
			// is logged but harmless.
			List<Args_MoveTo> list = new List<Args_MoveTo>();

			Args_MoveTo coords;

			int pos = 1;
			while ( pos < args.Length) {
				try {

					AdvanceCommaOrWS( ref pos);
					coords.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					coords.y = ReadFloat( ref pos);


					list.Add(coords);
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for M path command"); break; }

			}
			return list;
		}

		public struct Args_EllipticalArc
		{
			public float rx;			//<rx>
			public float ry;			//<ry>
			public float xAxisRotation;	//<x-axis-rotation>
			public bool largeArcFlag;	//<large-arc-flag>
			public bool sweepFlag;		//<sweep-flag>
			public float x;				//<x>
			public float y;				//<y>
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase A (absolute)
		/// lowercase a (relative)
		/// </summary>
		public List< Args_EllipticalArc > ParseA ()
		{
			// Seven values per arc, in order: rx, ry, rotation, large-arc flag, sweep flag, x, y.
			// An incomplete arc is dropped.
			List< Args_EllipticalArc > list = new List< Args_EllipticalArc >();

			Args_EllipticalArc arcs;

			int pos = 1;
			while ( pos < args.Length) {
				try {

					AdvanceCommaOrWS( ref pos);
					arcs.rx = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arcs.ry = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arcs.xAxisRotation = ReadFloat( ref pos);

					AdvanceCommaOrWS( ref pos);
					arcs.largeArcFlag = ReadFlag( ref pos);

					AdvanceCommaOrWS( ref pos);
					arcs.sweepFlag = ReadFlag( ref pos);

					AdvanceCommaOrWS( ref pos);
					arcs.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arcs.y = ReadFloat( ref pos);


					list.Add(arcs);
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for A path command"); break; }

			}
			return list;
		}

		public struct Args_CurveTo
		{
			public ibex4.svg.SvgPoint control1;     // control
			public ibex4.svg.SvgPoint control2;     // control
			public ibex4.svg.SvgPoint end;          // end-point
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase C (absolute)
		/// lowercase c (relative)
		/// </summary>
		public List< Args_CurveTo > ParseC ()
		{
			// Six numbers per curve: control1, control2, end. An incomplete curve is dropped.
			List< Args_CurveTo > list = new List< Args_CurveTo >();

			Args_CurveTo arg;
			int pos = 1;
			while ( pos < args.Length) {
				try {
					arg.control1 = new ibex4.svg.SvgPoint();
					arg.control2 = new ibex4.svg.SvgPoint();
					arg.end= new ibex4.svg.SvgPoint();

					AdvanceCommaOrWS( ref pos);
					arg.control1.x = ReadFloat( ref pos);

					AdvanceCommaOrWS( ref pos);
					arg.control1.y = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.control2.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.control2.y  = ReadFloat( ref pos);



					AdvanceCommaOrWS( ref pos);
					arg.end.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.end.y = ReadFloat( ref pos);


					list.Add(arg);
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for C path command"); break; }

			}
			return list;
		}




		public struct Args_CurveToCubicSmooth
		{
			public ibex4.svg.SvgPoint control2;     // control
			public float x;     // end
			public float y;     // end
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase S (absolute)
		/// lowercase s (relative)
		/// </summary>
		public List< Args_CurveToCubicSmooth > ParseS ()
		{
			// Four numbers per curve: second control point, then end point.
			List< Args_CurveToCubicSmooth > list = new List< Args_CurveToCubicSmooth >();

			Args_CurveToCubicSmooth arg;
			int pos = 1;
			while ( pos < args.Length) {
				try {
					arg.control2= new ibex4.svg.SvgPoint();

					AdvanceCommaOrWS( ref pos);
					arg.control2.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.control2.y  = ReadFloat( ref pos);

					AdvanceCommaOrWS( ref pos);
					arg.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.y = ReadFloat( ref pos);


					list.Add(arg);
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for S path command"); break; }

			}
			return list;
		}


		public struct Args_QuadraticBezierCurveTo
		{
			public ibex4.svg.SvgPoint control;     // control
			public ibex4.svg.SvgPoint end;          // end-point
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase Q (absolute)
		/// lowercase q (relative)
		/// </summary>
		public List< Args_QuadraticBezierCurveTo > ParseQ ()
		{
			// Four numbers per curve: control point, then end point.
			List< Args_QuadraticBezierCurveTo > list = new List< Args_QuadraticBezierCurveTo >();

			Args_QuadraticBezierCurveTo arg;
			int pos = 1;
			while ( pos < args.Length) {
				try {
					arg.control = new ibex4.svg.SvgPoint();
					arg.end= new ibex4.svg.SvgPoint();

					AdvanceCommaOrWS( ref pos);
					arg.control.x = ReadFloat( ref pos);

					AdvanceCommaOrWS( ref pos);
					arg.control.y = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.end.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.end.y = ReadFloat( ref pos);


					list.Add(arg);
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for Q path command"); break; }

			}
			return list;
		}





		public struct Args_QuadraticBezierCurveToSmooth
		{
			public ibex4.svg.SvgPoint end;          // end-point
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase T (absolute)
		/// lowercase t (relative)
		/// </summary>
		public List< Args_QuadraticBezierCurveToSmooth > ParseT ()
		{
			// Two numbers per curve, the end point only.
			List< Args_QuadraticBezierCurveToSmooth > list = new List< Args_QuadraticBezierCurveToSmooth >();

			Args_QuadraticBezierCurveToSmooth arg;
			int pos = 1;
			while ( pos < args.Length) {
				try {
					arg.end= new ibex4.svg.SvgPoint();

					AdvanceCommaOrWS( ref pos);
					arg.end.x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					arg.end.y = ReadFloat( ref pos);


					list.Add(arg);
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for T path command"); break; }

			}
			return list;
		}



		/// <summary>
		/// lineto
		/// </summary>
		public struct Args_LineTo
		{
			public float start;
			public float end;
		}

		/// <summary>
		/// Experimental
		/// This method could fail - if it does, it returns whatever points have successfully been parsed
		/// uppercase L (absolute)
		/// lowercase l (relative)
		/// </summary>
		public List< Args_LineTo > ParseL ()
		{
			List< Args_LineTo > list = new List< Args_LineTo >();

			int pos = 1;
			while ( pos < args.Length) {
				try {

					AdvanceCommaOrWS( ref pos);
					float x = ReadFloat( ref pos);


					AdvanceCommaOrWS( ref pos);
					float y = ReadFloat( ref pos);


					// start carries x and end carries y.
					list.Add(new Args_LineTo() {start=x,end=y} );
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for L path command"); break; }

			}
			return list;
		}




		/// <summary>
		/// Horizontal and Vertical line to 
		/// </summary>
		public struct Args_LineHorizontalOrVertical
		{
			public float end;
		}


		/// <summary>
		///  Experimental
		///  This method could fail - if it does, it returns whatever points have successfully been parsed
		///  uppercase H (absolute)
		///  lowercase h (relative)
		/// </summary>
		public List< Args_LineHorizontalOrVertical > ParseH ()
		{
			// One number per entry. The failure message names L.
			List< Args_LineHorizontalOrVertical > list = new List< Args_LineHorizontalOrVertical >();

			int pos = 1;
			while ( pos < args.Length) {
				try {

					AdvanceCommaOrWS( ref pos);
					float x = ReadFloat( ref pos);


					list.Add(new Args_LineHorizontalOrVertical() {end=x} );
				}
				catch (Exception e) { Logger.getLogger().info("failed to parse \\" + args + "\\ for L path command"); break; }

			}
			return list;
		}




	}
}
