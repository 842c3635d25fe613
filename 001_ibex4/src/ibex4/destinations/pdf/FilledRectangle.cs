using System;
using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.destinations;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf
{
	/// <summary>
	/// A rectangle filled with one colour (used for background colours), given by two
	/// opposite corners in the coordinates of the area that holds it (y grows upwards,
	/// so the corner below the start has the smaller y). It is written as a PDFRect
	/// placed with the transform current when it is written.
	/// </summary>
	internal class FilledRectangle : GraphicObjectWithAttributes
	{
		private readonly int _x;
		private readonly int _y;
		private readonly int _width;
		private readonly int _height;
		private readonly FOColour _fill_color;

		public FilledRectangle(RenderingContext rc, XY start, XY end, FOColour fill_color) : base(rc)
		{
			_x = Math.Min(start.ax, end.ax);
			_y = Math.Max(start.ay, end.ay);
			_width = Math.Abs(end.ax - start.ax);
			_height = Math.Abs(start.ay - end.ay);
			_fill_color = fill_color;
		}

		public int getX()
		{
			return _x;
		}

		public int getY()
		{
			return _y;
		}

		public int getWidthMps()
		{
			return _width;
		}

		public int getHeightMps()
		{
			return _height;
		}

		public override IPDFWriter getWriter()
		{
			return Writer.INSTANCE;
		}

		/// <summary>
		/// adds the rectangle to the page as a PDFRect
		/// </summary>
		private sealed class Writer : IPDFWriter
		{
			public static readonly Writer INSTANCE = new Writer();

			public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
			{
				FilledRectangle r = obj as FilledRectangle;
				if (r == null || adapter == null || r._fill_color == null || r._fill_color.getIsTransparent())
				{
					return;
				}
				if (r._width <= 0 || r._height <= 0)
				{
					return;
				}
				PDFRect rect = new PDFRect(r._x, r._y, r._width, r._height, r._fill_color);
				adapter.addObject(tstack.peek(), rect, r.z_index, add_objects);
			}
		}
	}
}
