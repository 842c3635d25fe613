/*
 * Writes PDF content-stream operators for text, lines, rectangles, curves, clipping and
 * named-object or image invocation into a RenderingContext, and caches state so that redundant
 * operators are skipped. It tracks whether a text object is open, along with the current font,
 * stroke width, and stroking and non-stroking colours. A drawing helper that needs its own
 * graphics state calls pushGraphicsState, which closes any open text object and reports whether it
 * did so; after the matching popGraphicsState the helper calls reopenText. Each push saves both
 * colours on parallel stacks. Each pop restores them and clears the stroke-width and font caches,
 * so the next setter writes again. Subclasses only choose the colour operator bytes.
 */
using System;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.destinations.pdf.primitives;
using ibex4.utils;
using ibex4.renderer;
using XY = ibex4.logical.XY;
using ibex4.color;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.pathcomponents;

namespace ibex4.destinations.pdf
{
	abstract class TextState
	{
		/// <summary>
		/// The two byte arrays are the colour operators that setNonStrokingColor and
		/// setStrokingColor hand to PDFColorFactory, so each subclass fixes which colour space is
		/// written.
		/// </summary>
		public TextState ( byte [] nonStrokingBytes, byte [] strokingBytes )
		{
			_strokingBytes = strokingBytes;
			_nonstrokingBytes = nonStrokingBytes;
		}

		public void outputKerned ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.OUTPUT_KERNED_BYTES_CR );
		}

		/// <summary>
		/// Fonts are compared by reference, not Equals, so an equal but distinct font object still
		/// causes a new font operator to be written.
		/// </summary>
		private bool fontIsSameAsCurrent ( IPhysicalFont newone, float fontSize, bool boldOverstrike )
		{
			if ( ( object )_currentFont == ( object )newone && _currentFontSize == fontSize && _currentBoldOverstrike == boldOverstrike )
				return true;
			return false;
		}

		// Instead of resetting the font between each text output (once we've done it once) we can fix it to the font
		// until we finally leave text output mode
		public void setFont ( RenderingContext rc, IPhysicalFont newone, float fontSize, bool bold_overstrike )
		{
			// The font operator is written only when the font, size or overstrike flag changes;
			// because popGraphicsState clears the cached font, the first call after a restore
			// always writes it.
			if ( !fontIsSameAsCurrent( newone, fontSize, bold_overstrike ) )
			{
				// Set font and size
				_currentFont = newone;
				_currentFontSize = fontSize;
				_currentBoldOverstrike = bold_overstrike;
				rc.space( );
				rc.write( newone.getUniqueName( ) ); // Write /F18 say
				rc.space( );
				PDFReal.getBytes( rc, fontSize ); // Write   12.0
				rc.space( );
				rc.write( ColorIndependentCodes.SET_FONT_BYTES ); // Write Tf
			}

			// This runs on every overstrike call, even when the font is unchanged: render mode 2
			// fills and strokes the glyphs with a 0.2 line width, and the stroking colour is set
			// to the current fill colour so the outline matches the glyph body.
			if ( bold_overstrike )
			{
				// If you change the overstrike, you must set it up from square one
				rc.write( " 2 Tr 0.2 w" );

				if ( _current_non_stroking_color != null )
				{
					setStrokingColor( rc, _current_non_stroking_color );
				}
			}
		}

		// Sets the text matrix, telling you where you are now, for example:
		// 1 0 0 1 310.3 646.5 Tm (xyz) Tj 1 0 0 1 4 0 Tm (abc) Tj
		public void textMoveTo ( RenderingContext rc, float x, float y, bool inverted )
		{
			// The inverted flag selects a different matrix prefix; the x and y written after the
			// prefix become the translation part of the text matrix.
			rc.space( );
			if ( inverted )
				rc.write( ColorIndependentCodes.TM_PREFIX_BYTES_INVERTED );
			else
				rc.write( ColorIndependentCodes.TM_PREFIX_BYTES ); // Write 1 0 0 1
			rc.space( );
			PDFReal.getBytes( rc, x );
			rc.space( );
			PDFReal.getBytes( rc, y );
			rc.space( );
			rc.write( ColorIndependentCodes.TM_TRANSLATE ); // Write Tm
		}

		public void handleUnderline ( RenderingContext rc
			, int offset_to_bottom_of_text
			, int allocation_offset_start_edge
			, int offsetOfUnderlineMps
			, int widthOfTextMPS
			, int heightOfUnderlineMps
			, FOColour color )
		{
			handleOverOrUnderline( rc, offset_to_bottom_of_text, allocation_offset_start_edge
				, offsetOfUnderlineMps, widthOfTextMPS, heightOfUnderlineMps, color );
		}

		public void handleOverline ( RenderingContext rc
			, int offset_to_bottom_of_text
			, int allocation_offset_start_edge
			, int offsetMps
			, int widthOfTextMPS
			, int heightMps
			, FOColour color
		)
		{
			handleOverOrUnderline( rc, offset_to_bottom_of_text, allocation_offset_start_edge
				, offsetMps, widthOfTextMPS, heightMps, color );
		}

		private void handleOverOrUnderline ( RenderingContext rc
			, int offset_to_bottom_of_text
			, int allocation_offset_start_edge
			, int offsetOfUnderlineMps
			, int allocation_inline_progression_dimension
			, int heightMps
			, FOColour color
		)
		{
			// Example: a bottom-of-text offset of 10000 and a line offset of 1500 give y = -11500;
			// the line then runs from the start edge to the start edge plus the width, at that
			// height.
			int lineOffsetMps = -offset_to_bottom_of_text - offsetOfUnderlineMps;
			int y_mps = lineOffsetMps;

			int x = allocation_offset_start_edge;
			int x2 = x + allocation_inline_progression_dimension;

			// Any open text object is closed here and reopened after the pop, so the line
			// operators never end up inside text.
			bool hadToExitTextModeToDrawLines =
				pushGraphicsState( rc );

			// Draw the line
			moveTo( rc, x, lineOffsetMps );
			if ( color != null )
			{
				setStrokingColor( rc, color );
			}

			// With a zero height, lineTo returns before stroking, so only the move is written.
			lineTo( rc, x2, y_mps, heightMps );

			popGraphicsState( rc );

			if ( hadToExitTextModeToDrawLines )
				reopenText( rc );
		}

		public void handleStrikethrough ( RenderingContext rc
			, int offset_to_bottom_of_text
			, int allocation_offset_start_edge
			, float fontSize
			, int strikethroughOffset
			, int widthOfTextMPS
			, int heightOfUnderlineMps
			, FOColour color )
		{
			// Unlike underline and overline, the offset is added here, which raises the line: a
			// bottom of 10000 and an offset of 4000 give y = -6000. The fontSize argument is not
			// used in this computation.
			int lineOffsetMps = -offset_to_bottom_of_text + strikethroughOffset;
			int y = lineOffsetMps;
			int x = allocation_offset_start_edge;
			int x2 = x + widthOfTextMPS;

			bool hadToExitTextModeToDrawLines =
				pushGraphicsState( rc );

			moveTo( rc, x, lineOffsetMps );

			if ( color != null )
			{
				setStrokingColor( rc, color );
			}

			lineTo( rc, x2, y, heightOfUnderlineMps );

			popGraphicsState( rc );
			if ( hadToExitTextModeToDrawLines )
				reopenText( rc );
		}

		public void moveTo ( RenderingContext rc, int xMps, int yMps )
		{
			rc.space( );
			PDFReal.getBytesFromMps( rc, xMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yMps );
			rc.space( );
			rc.write( ColorIndependentCodes.GRAPHICS_MOVE_BYTES );
		}

		/// <summary>
		/// The four values are written unchanged; a caller that wants the rectangle to grow
		/// downward must pass a negative height, as graphicsFilledRectangle does.
		/// </summary>
		public void rect ( RenderingContext rc
			, int left
			, int top
			, int width
			, int height )
		{
			rc.space( );
			PDFReal.getBytesFromMps( rc, left );
			rc.space( );
			PDFReal.getBytesFromMps( rc, top );
			rc.space( );
			PDFReal.getBytesFromMps( rc, width );
			rc.space( );
			PDFReal.getBytesFromMps( rc, height );
			rc.space( );
			rc.write( ColorIndependentCodes.RECTANGLE_BYTES );
		}

		public void setStrokeWidth ( RenderingContext rc, int widthMps )
		{
			// A width equal to the cached one is suppressed; SW_UNDEFINED means nothing is cached,
			// so the first call after construction or after popGraphicsState always writes.
			// Example: calling with 500 and then 500 again writes the operator once.
			if ( _currentStrokeWidth != SW_UNDEFINED && widthMps == _currentStrokeWidth )
			{
				// Save duplicates
				return;
			}
			_currentStrokeWidth = widthMps;

			rc.space( );
			PDFReal.getBytesFromMps( rc, widthMps );
			rc.space( );
			rc.write( ColorIndependentCodes.SET_STROKE_WIDTH_BYTES );
		}

		/// <summary>
		/// Uses the same cache field as setStrokeWidth, but accepts fractional widths.
		/// </summary>
		public void setStrokeWidthF ( RenderingContext rc, float widthMps )
		{
			if ( _currentStrokeWidth != SW_UNDEFINED && widthMps == _currentStrokeWidth )
			{
				// Save duplicates
				return;
			}
			_currentStrokeWidth = widthMps;

			rc.space( );
			PDFReal.getBytesFromMps( rc, widthMps );
			rc.space( );
			rc.write( ColorIndependentCodes.SET_STROKE_WIDTH_BYTES );
		}

		/// <summary>
		/// The width operator is written after the segment and before the stroke. Nothing is pushed
		/// here, so the width stays in effect after the call.
		/// </summary>
		public void lineTo ( RenderingContext rc, int xMps, int yMps, int widthMps )
		{
			if ( widthMps == 0 )
				return; // Zero width lines are invisible

			rc.space( );
			PDFReal.getBytesFromMps( rc, xMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yMps );
			rc.space( );
			rc.write( ColorIndependentCodes.GRAPHICS_DO_LINE_BYTES );
			setStrokeWidth( rc, widthMps );
			rc.space( );
			rc.write( ColorIndependentCodes.DRAW_STROKE_BYTES );
		}

		/// <summary>
		/// Adds a segment without stroking it, so a path can be built from several calls before it
		/// is stroked or filled.
		/// </summary>
		public void lineTo ( RenderingContext rc, int xMps, int yMps )
		{
			rc.space( );
			PDFReal.getBytesFromMps( rc, xMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yMps );
			rc.space( );
			rc.write( ColorIndependentCodes.GRAPHICS_DO_LINE_BYTES );
		}

		public void reset ( RenderingContext rc )
		{
		}

		public bool pushGraphicsState ( RenderingContext rc )
		{
			return pushGraphicsState( rc, false );
		}

		// NOTE: graphics need color pushes in here. Text, too?
		// For now, we put the color pushes in to the state
		private void pushColors ( )
		{
			if ( _current_stroking_color == null )
			{
				_strokingColorStack.push_back( NULL_COLOR );
			}
			else
			{
				_strokingColorStack.push_back( _current_stroking_color );
			}
			if ( _current_non_stroking_color == null )
			{
				_nonStrokingColorStack.push_back( NULL_COLOR );
			}
			else
			{
				_nonStrokingColorStack.push_back( _current_non_stroking_color );

			}
		}

		/// <summary>
		/// The return value is the text flag as it was before any change, and callers pass it on to
		/// reopenText after the matching pop. With ignore_state true, an open text object is left
		/// open but the flag still comes back true.
		/// </summary>
		public bool pushGraphicsState ( RenderingContext rc, bool ignore_state )
		{
			bool returnValue = _inside_begin_text_end_text;

			if ( !ignore_state )
			{
				if ( _inside_begin_text_end_text )
				{
					rc.space( );
					rc.write( ColorIndependentCodes.END_TEXT );
					_inside_begin_text_end_text = false;
				}
			}

			rc.space( );
			rc.write( ColorIndependentCodes.PUSH_GRAPHICS_STACK_BYTES );

			// Colours are saved on every push so that each pop has exactly one entry per stack to
			// restore.
			pushColors( );

			return returnValue;
		}

		public void popGraphicsState ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.POP_GRAPHICS_STACK_BYTES_CR );
			// When a stack is empty, meaning there were more pops than pushes, the colour becomes
			// null, which forces the next setter to write its operator.
			if ( _strokingColorStack.size( ) > 0 )
			{
				_current_stroking_color = ( FOColour )_strokingColorStack.last( );

				// See NULL_COLOR code above
				if ( ( object )_current_stroking_color == ( object )NULL_COLOR )
				{
					_current_stroking_color = null;
				}
				_strokingColorStack.remove_last( );
			}
			else
			{
				_current_stroking_color = null;
			}
			if ( _nonStrokingColorStack.size( ) > 0 )
			{
				_current_non_stroking_color = ( FOColour )_nonStrokingColorStack.last( );

				// See NULL_COLOR code above
				if ( ( object )_current_non_stroking_color == ( object )NULL_COLOR )
				{
					_current_non_stroking_color = null;
				}

				_nonStrokingColorStack.remove_last( );
			}
			else
			{
				_current_non_stroking_color = null;
			}


			// We must reset the stroke width or, for example, when we have:

			// 203 0 obj
			// <<
			// /Length 4932
			// >>
			// stream
			// 0.35 w
			// q
			// q
			// 0.411893 w
			// 1 J
			// 149140 18690 m 150300 18690 l S
			// Q
			// BT
			// 0.35 w /F30 10.4000 Tf 0 Tr [(Statement)] TJ ET
			// Q
			// q
			// 0.411893 w
			// 1 J
			// 148980 18690 m 149140 18690 l S
			// Q
			// BT
			// 0.35 w /F30 10.4000 Tf 0 Tr [(Place)] TJ ET
			// Q
			// 2 g
			// /GS1 gs
			// 0.411893 w
			// 1 J
			// 150300 18680 m 150300 18700 l S
			// 0.35 w /F18 10.0000 Tf 1 2 Tr 0.0741406 w
			// 1 g
			// BT
			// 1 0 0 1 105.4 793.6 Tm (This i) Tj

			// it can set the stroke width to 0.411893 when that is not its default and so the
			// next stroke ends up being heavier to draw than it should be
			_currentStrokeWidth = SW_UNDEFINED;

			// The restored graphics state may hold a different font, so clearing the cache makes
			// the next setFont write it again.
			_currentFont = null;
		}

		/// <summary>
		/// This sentinel is stored on the colour stacks when the current colour is null; pops
		/// compare it by reference, so a real black colour from elsewhere is never mistaken for it.
		/// </summary>
		private static FOColour NULL_COLOR = ColorFactory.make( "black" );

		public void invokeObject ( RenderingContext rc, Name name, int xMps, int yMps )
		{
			// Passes 1000 for both size arguments, which are the same scale values that
			// translate(rc, x, y) writes.
			invokeObject( rc, name, xMps, yMps, 1000, 1000 );
		}

		public void invokePossiblyClippedImage ( RenderingContext rc
			, Name name
			, Transform transform
			, int image_width_mps
			, int image_height_mps
			, ClipRect clip_rect )
		{
			if ( image_width_mps == 0 )
			{
				// Images with 0 width some times happen when we want to measure the size of content
				// so we can move on before it has been resolved (caused by things like if/then statements)
				image_width_mps = 1;
			}
			// A zero height is raised to 1 in the same way, so neither scale factor of the image
			// matrix is ever zero.
			if ( image_height_mps == 0 )
			{
				image_height_mps = 1;
			}

			// A null clip rectangle selects the simpler path, which applies a single combined
			// matrix.
			if ( clip_rect == null )
			{
				invokeUnclippedImage( rc, name, transform, image_width_mps, image_height_mps );
			}
			else
			{
				invokeClippedImage(
					rc
					, name
					, transform
					, image_width_mps
					, image_height_mps
					, clip_rect
				);
			}
		}

		private void invokeClippedImage ( RenderingContext rc
			, Name name
			, Transform transform
			, int image_width_mps
			, int image_height_mps
			, ClipRect clip_rect )
		{
			// Because cropping rectangles are created after (and maybe not even inside) the extents of any overall
			// scaling, we have to rescale here so that the cropping rectangle matches the scaling properly.
			Transform transformWithScaling = new Transform( transform.m11, transform.m12, transform.m21, transform.m22, transform.dx, transform.dy );
			// Scales each axis by size/1000; for example, a width of 72000 gives a horizontal
			// factor of 72.
			Transform scaleTransform = new Transform( image_width_mps / 1000f, 0f, 0f, image_height_mps / 1000f, 0f, 0f );
			transformWithScaling.multiply( scaleTransform.m11, scaleTransform.m12, scaleTransform.m21, scaleTransform.m22, scaleTransform.dx, scaleTransform.dy );
			Transform newTransform = new Transform( transformWithScaling.m11, transformWithScaling.m12, transformWithScaling.m21, transformWithScaling.m22, transformWithScaling.dx, transformWithScaling.dy, ( ObjectWithAttributes )null );
			rc.space( );
			bool hadToComeOutOfTextModeToClip =
				pushGraphicsState( rc );
			// The order matters: the unscaled transform goes first, then the clip rectangle is set
			// in that space with a negated height so it extends downward from top, and only then
			// is the image scaling applied, so the scaling cannot distort the clip.
			translate( rc, transform );
			ClippingPath clip_path = new ClippingPath( rc );
			clip_path.rect( clip_rect.left, clip_rect.top, clip_rect.inline_progression_dimension, -clip_rect.block_progression_dimension ).clip( );
			renderGraphicsPathNoStackOperations( rc, clip_path, null );
			translate( rc, scaleTransform );
			// Writes the object name followed by the invoke operator; the clip and both matrices
			// are undone by the pop that follows.
			name.writeAsPDF( rc );
			rc.space( );
			rc.write( ColorIndependentCodes.EXECUTE_EXTERNAL_OBJECT_BYTES );
			popGraphicsState( rc );

			if ( hadToComeOutOfTextModeToClip )
				reopenText( rc );
		}

		private void invokeUnclippedImage ( RenderingContext rc
			, Name name
			, Transform transform
			, int image_width_mps
			, int image_height_mps )
		{
			// A missing transform means nothing is drawn and no graphics state is pushed.
			if ( transform == null )
			{
				return;
			}
			// Because cropping rectangles are created after (and maybe not even inside) the extents of any overall
			// scaling, we have to rescale here so that the cropping rectangle matches the scaling properly.
			Transform transformWithScaling = new Transform( transform.m11, transform.m12, transform.m21, transform.m22, transform.dx, transform.dy );
			// The size/1000 scaling is folded into the transform, so one matrix operator both
			// positions and sizes the image.
			transformWithScaling.multiply( image_width_mps / 1000f, 0f, 0f, image_height_mps / 1000f, 0f, 0f );

			rc.space( );
			bool hadToComeOutOfTextModeToDraw =
				pushGraphicsState( rc );
			translate( rc, transformWithScaling );
			name.writeAsPDF( rc );
			rc.space( );
			rc.write( ColorIndependentCodes.EXECUTE_EXTERNAL_OBJECT_BYTES );
			popGraphicsState( rc );

			if ( hadToComeOutOfTextModeToDraw )
				reopenText( rc );
		}

		/// <summary>
		/// Writes a matrix with the sizes on the diagonal, zero skew terms and the position as the
		/// translation. It then invokes the named object between a push and a pop, so the matrix
		/// does not outlast the call.
		/// </summary>
		public void invokeObject ( RenderingContext rc, Name name, int xPosMps, int yPosMps, int xSizeMps, int ySizeMps )
		{
			bool hadToComeOutOfTextModeToInvoke =
				pushGraphicsState( rc );
			rc.space( );
			PDFReal.getBytesFromMps( rc, xSizeMps );
			rc.space( );
			rc.write( "0 0" );
			rc.space( );
			PDFReal.getBytesFromMps( rc, ySizeMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, xPosMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yPosMps );
			rc.space( );
			rc.write( ColorIndependentCodes.CM_TRANSLATE );
			name.writeAsPDF( rc );
			rc.space( );
			rc.write( ColorIndependentCodes.EXECUTE_EXTERNAL_OBJECT_BYTES );
			popGraphicsState( rc );

			if ( hadToComeOutOfTextModeToInvoke )
				reopenText( rc );
		}

		// CM positions things. When things are really really small, you need to manage how they appear
		// by changing the CM matrix... so don't reset it midway through really small things or the resizing
		// disappears
		public void translate ( RenderingContext rc, int xPosMps, int yPosMps, int xSizeMps, int ySizeMps )
		{
			rc.space( );
			PDFReal.getBytesFromMps( rc, xSizeMps );
			rc.write( " 0 0 " );
			PDFReal.getBytesFromMps( rc, ySizeMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, xPosMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yPosMps );
			rc.space( );
			rc.write( ColorIndependentCodes.CM_TRANSLATE );
		}

		// CM positions things.
		public void translate ( RenderingContext rc, int xPosMps, int yPosMps )
		{
			rc.space( );
			PDFReal.getBytesFromMps( rc, 1000 );
			rc.write( " 0 0 " );
			PDFReal.getBytesFromMps( rc, 1000 );
			rc.space( );
			PDFReal.getBytesFromMps( rc, xPosMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yPosMps );
			rc.space( );
			rc.write( ColorIndependentCodes.CM_TRANSLATE );
		}

		/// <summary>
		/// Writes the matrix cos sin -sin cos x y, which rotates about the origin and then moves
		/// the result to the given position.
		/// </summary>
		public void translate ( RenderingContext rc, int xPosMps, int yPosMps, double cos, double sin )
		{
			rc.space( );
			float fcos = ( float )cos;
			float fsin = ( float )sin;
			PDFReal.getBytes( rc, fcos );
			rc.space( );
			PDFReal.getBytes( rc, fsin );
			rc.space( );
			PDFReal.getBytes( rc, -fsin );
			rc.space( );
			PDFReal.getBytes( rc, fcos );
			rc.space( );
			PDFReal.getBytesFromMps( rc, xPosMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yPosMps );
			rc.space( );
			rc.write( ColorIndependentCodes.CM_TRANSLATE );
		}

		// CM positions things.
		public void translate ( RenderingContext rc, Transform transform )
		{
			rc.space( );
			PDFReal.getBytes( rc, transform.m11 );
			rc.space( );
			PDFReal.getBytes( rc, transform.m12 );
			rc.space( );
			PDFReal.getBytes( rc, transform.m21 );
			rc.space( );
			PDFReal.getBytes( rc, transform.m22 );
			rc.space( );
			// Only dx and dy are divided by 1000 here, converting them from Mps values; the four
			// matrix terms are written as plain factors.
			PDFReal.getBytes( rc, transform.dx / 1000f );
			rc.space( );
			PDFReal.getBytes( rc, transform.dy / 1000f );
			rc.space( );
			rc.write( ColorIndependentCodes.CM_TRANSLATE );
		}

		public void graphicsFilledRectangle ( RenderingContext rc, int x1Mps, int y1Mps,
			int widthMps, int heightMps, FOColour color )
		{
			bool hadToComeOutOfTextModeToDraw =
				pushGraphicsState( rc );

			// The colour is set inside the push, so the pop restores both the PDF fill colour and
			// the cached colour.
			setNonStrokingColor( rc, color );
			rc.space( );
			PDFReal.getBytesFromMps( rc, x1Mps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, y1Mps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, widthMps );
			rc.space( );
			// The height is negated so that the rectangle extends downward from y1.
			PDFReal.getBytesFromMps( rc, -heightMps );
			rc.space( );
			rc.write( ColorIndependentCodes.RECTANGLE_BYTES ); // Write 're'
			rc.space( );
			rc.write( ColorIndependentCodes.FILL_BYTES ); // Write 'f'
			popGraphicsState( rc );

			if ( hadToComeOutOfTextModeToDraw )
				reopenText( rc );
		}

		public void lineTo ( RenderingContext rc, int xMps, int yMps, int widthMps, FOColour color )
		{
			// Unlike the other overload, this one brackets the stroke in its own push and pop, so
			// the width and colour do not leak; a zero width returns before anything is written.
			if ( widthMps == 0 )
				return; // Zero width lines are invisible

			bool hadToComeOutOfTextModeToDraw =
				pushGraphicsState( rc );

			rc.space( );
			PDFReal.getBytesFromMps( rc, xMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yMps );
			rc.space( );
			rc.write( ColorIndependentCodes.GRAPHICS_DO_LINE_BYTES );
			setStrokeWidth( rc, widthMps );
			setStrokingColor( rc, color );
			rc.space( );
			rc.write( ColorIndependentCodes.DRAW_STROKE_BYTES );
			popGraphicsState( rc );

			if ( hadToComeOutOfTextModeToDraw )
				reopenText( rc );
		}

		/// <summary>
		/// Writes the same output as beginText; it is used only after a helper has closed text mode
		/// for drawing.
		/// </summary>
		private void reopenText ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.BEGIN_TEXT );
			_inside_begin_text_end_text = true;
		}

		public void beginText ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.BEGIN_TEXT );
			_inside_begin_text_end_text = true;
		}

		public void setHorizontalScaling ( RenderingContext rc, float scale )
		{
			// PDF scaling times 100. 100% = 100. 120% = 120
			rc.space( );
			// Example: a scale of 1.2 is written as 120.
			PDFReal.getBytes( rc, scale * 100 );
			rc.space( );
			rc.write( ColorIndependentCodes.HORIZONTAL_SCALING );
		}

		/// <summary>
		/// The guarded versions check the flag, so a text object is never opened twice or closed
		/// when none is open; beginText and endText write unconditionally.
		/// </summary>
		public void beginTextIfRequired ( RenderingContext rc )
		{
			if ( !_inside_begin_text_end_text )
			{
				rc.space( );
				rc.write( ColorIndependentCodes.BEGIN_TEXT );
				_inside_begin_text_end_text = true;
			}
		}

		public void endText ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.END_TEXT );
			_inside_begin_text_end_text = false;
		}

		public void endTextIfRequired ( RenderingContext rc )
		{
			if ( _inside_begin_text_end_text )
			{
				endText( rc );
			}
		}

		private void graphicsStroke ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.DRAW_STROKE_BYTES );
		}

		public void stroke ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.DRAW_STROKE_BYTES );
		}

		public void closePath ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.CLOSE_PATH_BYTES );
		}

		public void strokePath ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.STROKE_PATH_BYTES );
		}

		// Set Clip
		public void clip ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.CLIP_AND_END_BYTES );
		}

		// Clip without end path
		public void clipNoEnd ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.CLIP_BYTES );
		}

		// Set Clip
		public void wstarn ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.CLIP_STAR_AND_END_BYTES );
		}

		public void endPathNoFillOrStroke ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.END_PATH );
		}


		private void graphicsFill ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.FILL_BYTES );
		}

		public void fill ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.FILL_BYTES );
		}
		public void fillUsingEvenOddRule ( RenderingContext rc )
		{
			rc.space( );
			rc.write( ColorIndependentCodes.FILL_BYTES_USING_EVEN_ODD_RULE );
		}

		public void bezierCurveToMps ( RenderingContext rc, int xMps, int yMps, XY control1, XY control2, int widthMps )
		{
			// The width is set after the curve operator, ready for any stroke the caller writes
			// later.
			bezierCurveToMpsNoWidth( rc, xMps, yMps, control1, control2 );
			setStrokeWidth( rc, widthMps );
		}

		public void bezierCurveToMps ( RenderingContext rc, int xMps, int yMps, XY control1, XY control2 )
		{
			bezierCurveToMpsNoWidth( rc, xMps, yMps, control1, control2 );
			// Ends the line with a line break and leaves the stroke width alone.
			rc.cr( );
		}

		private void bezierCurveToMpsNoWidth ( RenderingContext rc, int xMps, int yMps, XY control1, XY control2 )
		{
			// c1.ax, c1.ay are the difference between the startpoint (where the pen is now) and the 
			// bezier control point for the start point
			// c2.ax,  - same for end point
			// xMps, yMps = end point
			rc.space( );
			// The first control point, the second control point and the end point are written in
			// that order, each through the Mps conversion.
			PDFReal.getBytesFromMps( rc, control1.ax );
			rc.space( );
			PDFReal.getBytesFromMps( rc, control1.ay );
			rc.space( );
			PDFReal.getBytesFromMps( rc, control2.ax );
			rc.space( );
			PDFReal.getBytesFromMps( rc, control2.ay );
			rc.space( );
			PDFReal.getBytesFromMps( rc, xMps );
			rc.space( );
			PDFReal.getBytesFromMps( rc, yMps );
			rc.space( );
			rc.write( ColorIndependentCodes.GRAPHICS_DO_CURVE_BYTES );
		}

		public void graphicsResetStrokingDash ( RenderingContext rc )
		{
			rc.write( " [] 0 d" );
		}

		public void setStrokingDash ( RenderingContext rc, String pdfPattern )
		{
			rc.space( );
			rc.write( pdfPattern );
			rc.write( " d" );
		}

		// We don't save and don't restore the rendering state (fonts, positions)
		// and, indeed, we can't, unless we wish to put a g q pair before a pair of graphics operators(g*)
		public void renderGraphicsPath ( RenderingContext rc, PointPath path, Transform transform )
		{
			ExtendedList<Object> points = path.getPoints( );
			// A path with fewer than two elements writes nothing at all.
			if ( points.Count < 2 )
			{
				return;
			}

			bool dont_ask_for_push = false;
			// A leading NoPush element means the caller manages the graphics state, so this method
			// does no outer push or pop and does not reopen text.
			if ( points.first( ) is NoPush )
			{
				dont_ask_for_push = true;
			}

			bool hadToComeOutOfTextModeToPushStack = false;

			if ( !dont_ask_for_push )
			{
				hadToComeOutOfTextModeToPushStack =
					pushGraphicsState( rc );
			}

			if ( transform != null )
			{
				// A transform gets its own nested push, so it is undone before the outer pop.
				pushGraphicsState( rc );
				translate( rc, transform );
			}

			// The foreach casts every element to PathComponent, including a leading NoPush, so an
			// element of any other type throws InvalidCastException.
			foreach ( PathComponent pathComponent in points )
			{
				pathComponent.execute( rc, path, this );
			}

			if ( transform != null )
			{
				popGraphicsState( rc );
			}

			if ( !dont_ask_for_push )
			{
				popGraphicsState( rc );
				if ( hadToComeOutOfTextModeToPushStack )
					reopenText( rc );
			}
		}

		// Does not do stack operations but just does a simple translate and loops over 
		// the points
		public void renderGraphicsPathNoStackOperations ( RenderingContext rc, PointPath path, Transform transform )
		{
			// Intended for use inside a state that is already pushed, as invokeClippedImage does;
			// any transform applied here stays in effect after the method returns.
			ExtendedList<Object> points = path.getPoints( );

			if ( points.Count < 2 )
			{
				return;
			}

			if ( transform != null )
			{
				translate( rc, transform );
			}

			foreach ( PathComponent pathComponent in points )
			{
				pathComponent.execute( rc, path, this );
			}
		}

		public void offsetBetweenWords ( RenderingContext rc, float offset )
		{
			// Zero offsets are skipped; any other offset is written negated, with a space on each
			// side.
			if ( offset == 0 )
				return;

			rc.space( );
			rc.write( -offset );
			rc.space( );
		}

		public void popShimFont ( RenderingContext rc )
		{
			// When we change the text mode to invisible, we lose the image. Trust me!
			rc.space( );
			// Render mode 0 restores ordinary filled text, undoing the mode 2 that setFont sets
			// for bold overstrike.
			rc.write( "0 Tr " );
			rc.space( );
		}

		public void setNonStrokingColor ( RenderingContext rc, FOColour color )
		{
			if ( color == null )
				return;

			// An operator is written only when the colour differs from the cached one, using
			// Equals rather than the reference check used for fonts.
			if ( _current_non_stroking_color == null || !_current_non_stroking_color.Equals( color ) )
			{
				PDFColorFactory.insertColorInstruction( rc, color, _nonstrokingBytes );
				_current_non_stroking_color = color;
			}
		}

		public void setStrokingColor ( RenderingContext rc, FOColour color )
		{
			if ( color == null )
				return;

			if ( _current_stroking_color == null || !_current_stroking_color.Equals( color ) )
			{
				PDFColorFactory.insertColorInstruction( rc, color, _strokingBytes );
				_current_stroking_color = color;
			}
		}

		/// <summary>
		/// Sets both cached colours and pushes them as a base entry on each stack, so a pop without
		/// a matching push restores this colour instead of null.
		/// </summary>
		protected void setDefaultColor ( FOColour color )
		{
			_defaultColor = color;
			_current_stroking_color = color;
			_current_non_stroking_color = color;
			pushColors( );
		}

		/// <summary>
		/// Clearing both caches makes the next colour setter write its operator even if the colour
		/// matches the one remembered.
		/// </summary>
		public void forceWritingOfFirstColor ( )
		{
			_current_non_stroking_color = null;
			_current_stroking_color = null;
		}

		private byte[] _strokingBytes;
		private byte[] _nonstrokingBytes;
		private static readonly float DEFAULT_RISE = 0f;
		private ibex4.color.FOColour _defaultColor;
		private ibex4.color.FOColour _current_non_stroking_color = null;
		private ibex4.color.FOColour _current_stroking_color = null;
		private float currentRise = DEFAULT_RISE;
		/// <summary>
		/// Each stack holds FOColour values or the NULL_COLOR sentinel, with one entry added per
		/// pushColors call.
		/// </summary>
		private ExtendedList<Object> _strokingColorStack = new ExtendedList<Object>( );
		private ExtendedList<Object> _nonStrokingColorStack = new ExtendedList<Object>( );

		private const int SW_UNDEFINED = -1; // Stroke Width undefined
		/// <summary>
		/// Declared as a float so that setStrokeWidthF can cache fractional widths; -1 means no
		/// width is cached.
		/// </summary>
		private float _currentStrokeWidth = SW_UNDEFINED;
		/// <summary>
		/// True between a begin-text and an end-text written by this object; the push, begin and
		/// end methods keep it in step.
		/// </summary>
		private bool _inside_begin_text_end_text = false;
		private ibex4.interfaces.IPhysicalFont _currentFont = null;
		private float _currentFontSize = -1f;
		private bool _currentBoldOverstrike = false;
	}
}
