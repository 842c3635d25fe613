using ibex4.collections;
using ibex4.color;
using ibex4.constants;
using ibex4.destinations;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;

namespace ibex4.destinations.pdf.leaderwriters
{
	/// <summary>
	/// A straight line segment of a leader (a rule, a dash, or one of the two lines
	/// of a double rule) between two points in the coordinates of the line that
	/// holds the leader, with its thickness and colour. It is written as a
	/// StraightLine placed with the transform current when it is written.
	/// </summary>
	internal class Segment : GraphicObjectWithAttributes
	{
		private readonly XY _start;
		private readonly XY _end;
		private readonly int _thickness;
		private readonly FOColour _color;

		private Segment(RenderingContext rc, XY start, XY end, int thickness, FOColour color) : base(rc)
		{
			_start = new XY(start);
			_end = new XY(end);
			_thickness = thickness;
			_color = color;
		}

		/// <summary>
		/// A segment from start to end; the points are copied, so the caller may go on
		/// moving its XY objects.
		/// </summary>
		public static Segment absolute(RenderingContext rc, XY start, XY end, int thickness, FOColour color)
		{
			return new Segment(rc, start, end, thickness, color);
		}

		public override IPDFWriter getWriter()
		{
			return Writer.INSTANCE;
		}

		/// <summary>
		/// adds the segment to the page as a StraightLine
		/// </summary>
		private sealed class Writer : IPDFWriter
		{
			public static readonly Writer INSTANCE = new Writer();

			public void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
			{
				Segment s = obj as Segment;
				if (s == null || adapter == null || s._thickness <= 0)
				{
					return;
				}
				if (s._color != null && s._color.getIsTransparent())
				{
					return;
				}
				StraightLine line = new StraightLine(s._start.ax, s._start.ay, s._end.ax, s._end.ay, s._thickness, s._color);
				adapter.addObject(tstack.peek(), line, s.z_index, add_objects);
			}
		}
	}
}
