using System.Drawing.Drawing2D;

using ibex4.collections;
using ibex4.logging;
using ibex4.renderer;
using ibex4.svg.nodes;
using ibex4.svg.properties;
using ibex4.utils.helpers;

namespace ibex4.svg.nodewriters
{
	/// <summary>
	/// This NodeWriter is responsible for writing the node objects of type
	/// SvgNode.
	/// </summary>
	internal class SvgNodeWriter : NodeWriter
	{
		public SvgNodeWriter()
			: base() { }

		/// <summary>
		/// Only SvgNode is handled; any other node is silently ignored. The four writers differ in
		/// whether the outer size or the element's own x, y, width and height set the viewport, and
		/// in whether a viewBox maps user units into it.
		/// </summary>
		public override void write(SvgRenderer rend, Node node, int z_index, bool first_pass)
		{
			if ( ! (node is SvgNode) ) { return; }

			RenderingContext rc = rend.getRC();

			SvgNode svg = (SvgNode)node;

			if ( svg.getIsRoot())
			{
				if (svg.getHasViewbox())
				{
					writeRootViewbox(rend,svg, z_index, first_pass);
				}
				else
				{
					writeRootNoViewbox(rend,svg, z_index, first_pass);
				}
			}
			else
			{
				if (svg.getHasViewbox())
				{
					writeNotRootViewbox(rend,svg, z_index, first_pass);
				}
				else
				{
					writeNotRootNoViewbox(rend,svg, z_index, first_pass);
				}
			}
		}

		/// <summary>
		/// write the root svg element, fitting its viewbox to the outer width and height.
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="svg"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeRootViewbox(SvgRenderer rend, SvgNode svg, int z_index, bool first_pass)
		{
			RenderingContext rc = rend.getRC();

            // getOuterWidthMps is scaled by 0.001 to points, so 72000 becomes 72. The setting used
            // as the fallback below is also in points.
            float widthInInches = svg.getOuterWidthMps() * 0.001f;
            float heightInInches = svg.getOuterHeightMps() * 0.001f;

            float x = (float)svg.getX();
            float y = (float)svg.getY();

            float width = svg.getWidth();
            float height = svg.getHeight();

			//https://www.xml.com/pub/a/2003/05/07/svg.html
			//SVG has three different measurement systems. ... The second measurement unit computes the size of the current transformation matrix,
			// so the width and height of the SVG document have no meaning by themselves but must be understood in terms of the transformations in
			// effect. ... The size of the highlighted area is 80 by 40, because A is 320 points wide and 160 points tall.

			if (widthInInches <= 0)
			{
				Logger.getLogger().info("svg image has no width, using Settings.SVGDefaultWidthPoints("+
									rc.Settings.SVGDefaultWidthPoints.ToString()+"pts)");
                widthInInches = rc.Settings.SVGDefaultWidthPoints;
			}

			if (heightInInches <= 0)
			{
				Logger.getLogger().info("svg image has no height, using Settings.SVGDefaultHeightPoints("+
								rc.Settings.SVGDefaultHeightPoints.ToString()+"pts)");
                heightInInches = rc.Settings.SVGDefaultHeightPoints;
			}

			if (width == 0)
			{
				// A missing width is taken from the outer size at 1000/750 per point, so 72 points
				// gives 96 units.
				width = widthInInches * 1000f * (1f / 750f);
			}

			if (height == 0)
			{
				height = heightInInches * 1000f * (1f / 750f);
			}

			int transforms_pushed = 0;


			SvgRect viewport_bounds = new SvgRect(0,0, width, height );
			SvgRect clip_bounds = null;
			SvgRect out_rect = new SvgRect(0,0,widthInInches, heightInInches);

			clip_bounds = new SvgRect(0,0,widthInInches, heightInInches);

			SvgPoint translate_to_0 = new SvgPoint();		// makes 0,0 the top left
			SvgPoint scale = new SvgPoint();
			SvgPoint translate_2 = new SvgPoint();
			SvgPoint scale_2 = new SvgPoint();


			//scale from 72 units per inch to 96 units per inch, because renderer expects it that way.
			SvgRect scaled_rect = new SvgRect(0,0, widthInInches*(96f/72f), heightInInches*(96f/72f));
			SvgViewbox scaled_viewbox = new SvgViewbox(0, 0, widthInInches*(96f/72f), heightInInches*(96f/72f));

			// The first fit maps the 96-per-inch box onto the outer rect in points and yields
			// translate_to_0 and scale. The second fit maps the element's own viewBox into that
			// 96-per-inch box.
			rend.fitToViewbox( svg, out_rect, scaled_viewbox, translate_to_0, scale, false);

			SvgViewbox vb = svg.getViewBox();

			rend.fitToViewbox( svg, scaled_rect, vb, translate_2, scale_2, false);

			// Each push call returns how many entries it added. The sum is popped after the
			// children so the renderer's stack is back to where it started.
			transforms_pushed += rend.setOuterSize( out_rect);

			transforms_pushed += rend.translateTransform( translate_to_0);

			{
				// The root's overflow defaults to "visible", so the outer rect is only clipped
				// when overflow is scroll, hidden or empty, or when clip gives an explicit rect.
				string overflow = svg.getString("overflow","visible");
				ClipProperty clip = svg.getClipProperty();

				if ( clip.getIsAuto() &&
						(
							overflow == "scroll"
						|| overflow == "hidden"
						|| overflow.Length == 0
						))
				{
					// The clip is pushed before any scale, so clip_bounds is in outer points and
					// not in viewBox units.
					transforms_pushed += rend.pushClip( clip_bounds);
				}
				else
				if ( clip.getIsRect())
				{
					transforms_pushed += rend.pushClip( clip.getRect());
				}
			}

			// These transforms run from outermost to innermost. Changing their order moves or
			// resizes the content.
			transforms_pushed += rend.scaleTransform( scale);
			transforms_pushed += rend.translateTransform( translate_2);
			transforms_pushed += rend.scaleTransform( scale_2);

			// This moves the viewBox origin to 0,0. For example, a viewBox starting at 10,20
			// shifts the children by -10,-20.
			transforms_pushed += rend.translateTransform( new SvgPoint( -vb.min_x, -vb.min_y));

			NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);

			while ( transforms_pushed > 0)
			{
				rend.popTransform(svg);
				transforms_pushed--; 
			}

		}


		/// <summary>
		/// write the root svg element which has no viewbox, scaling it to the outer width and height.
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="svg"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeRootNoViewbox(SvgRenderer rend, SvgNode svg, int z_index, bool first_pass)
		{
			RenderingContext rc = rend.getRC();

            float widthInInches = svg.getOuterWidthMps() * 0.001f;
            float heightInInches = svg.getOuterHeightMps() * 0.001f;
            float x = (float)svg.getX();
            float y = (float)svg.getY();

            float width = svg.getWidth();
            float height = svg.getHeight();

			if (widthInInches <= 0)
			{
				Logger.getLogger().info("svg image has no width, using Settings.SVGDefaultWidthPoints("+
									rc.Settings.SVGDefaultWidthPoints.ToString()+"pts)");
                widthInInches = rc.Settings.SVGDefaultWidthPoints;
			}

			if (heightInInches <= 0)
			{
				Logger.getLogger().info("svg image has no height, using Settings.SVGDefaultHeightPoints("+
								rc.Settings.SVGDefaultHeightPoints.ToString()+"pts)");
                heightInInches = rc.Settings.SVGDefaultHeightPoints;
			}

			if (width == 0)
			{
				width = widthInInches * 1000f * (1f / 750f);
			}

			if (height == 0)
			{
				height = heightInInches * 1000f * (1f / 750f);
			}

			int transforms_pushed = 0;


			SvgRect viewport_bounds = new SvgRect(0,0, width, height );
			SvgRect clip_bounds = null;
			SvgRect out_rect = new SvgRect(0,0,widthInInches, heightInInches);

			clip_bounds = new SvgRect(0,0,widthInInches, heightInInches);


			SvgRect scaled_rect = new SvgRect(0,0, widthInInches*(96f/72f), heightInInches*(96f/72f));
			SvgViewbox scaled_viewbox = new SvgViewbox(0, 0, widthInInches*(96f/72f), heightInInches*(96f/72f));

			SvgViewbox vb_out = svg.getViewBox();

			SvgPoint translate_to_0 = new SvgPoint();		// makes 0,0 the top left
			SvgPoint scale = new SvgPoint();
			// Without a viewBox only the 96-per-inch to points fit is applied, so children draw in
			// 96-per-inch units from the top left.
			rend.fitToViewbox( svg, out_rect, scaled_viewbox, translate_to_0, scale, false);

			transforms_pushed += rend.setOuterSize( out_rect);

			transforms_pushed += rend.translateTransform( translate_to_0);




			{
				string overflow = svg.getString("overflow","visible");
				ClipProperty clip = svg.getClipProperty();

				if ( clip.getIsAuto() &&
						(
							overflow == "scroll"
						|| overflow == "hidden"
						|| overflow.Length == 0
						))
				{
					transforms_pushed += rend.pushClip( clip_bounds);
				}
				else
				if ( clip.getIsRect())
				{
					transforms_pushed += rend.pushClip( clip.getRect());
				}
			}

			transforms_pushed += rend.scaleTransform( scale);

			NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);

			while ( transforms_pushed > 0)
			{
				rend.popTransform(svg);
				transforms_pushed--; 
			}

		}



		/// <summary>
		/// write an svg element which isn't the root but still has specific x,y,width and height
		/// and potentially a viewbox
		/// 
		/// This is used when you have say an embedded svg with an image inside it with a viewbox
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeNotRootViewbox(SvgRenderer rend, SvgNode svg, int z_index, bool first_pass)
		{
			RenderingContext rc = rend.getRC();

            float x = (float)svg.getX();
            float y = (float)svg.getY();

			float width = svg.getWidth();
			float height = svg.getHeight();

			int transforms_pushed = 0;


			SvgRect viewport_bounds = new SvgRect(0,0, width, height );
			SvgPoint translate = new SvgPoint();
			SvgPoint scale = new SvgPoint();
			// The clip rect sits at x,y because it is pushed before the translate to x,y below, so
			// it is still in parent coordinates.
			SvgRect clip_bounds = new SvgRect( x ,y, width, height );


			SvgViewbox vb = svg.getViewBox();


			rend.fitToViewbox( svg, viewport_bounds, vb, translate, scale, false);


			{
				// A nested svg defaults to overflow "hidden", so with an auto clip it is clipped
				// to its own box unless overflow says otherwise.
				string overflow = svg.getString("overflow","hidden");
				ClipProperty clip = svg.getClipProperty();

				if ( clip.getIsAuto() &&
						(
						overflow == "scroll"
						|| overflow == "hidden"
						|| overflow.Length == 0
						))
				{
					transforms_pushed += rend.pushClip( clip_bounds);
				}
				else
				if ( clip.getIsRect())
				{
                    transforms_pushed += rend.pushClip(clip.getRect());
                }
			}
			// The element is first moved to x,y, then the viewBox fit's translate and scale are
			// applied inside that box.
			transforms_pushed += rend.translateTransform( new SvgPoint( x,y));
			transforms_pushed += rend.translateTransform(translate);
			transforms_pushed += rend.scaleTransform(scale);

			NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);


			while (transforms_pushed > 0)
			{
				rend.popTransform(svg);
				transforms_pushed--;
			}

		}



		/// <summary>
		/// 
		/// write an svg element which isn't the root but still has specific x,y,width and height
		/// and NO viewbox. This should be rare, as they'd expect the container to somehow be clipped
		/// 
		/// </summary>
		/// <param name="rend"></param>
		/// <param name="z_index"></param>
		/// <param name="first_pass"></param>
		private void writeNotRootNoViewbox(SvgRenderer rend, SvgNode svg, int z_index, bool first_pass)
		{
			RenderingContext rc = rend.getRC();

            float x = (float)svg.getX();
            float y = (float)svg.getY();

			int transforms_pushed = 0;

			// move to x,y
			transforms_pushed += rend.translateTransform( new SvgPoint( x,y));


			{
				string overflow = svg.getString("overflow","hidden");
				ClipProperty clip = svg.getClipProperty();

				if ( clip.getIsAuto() &&
						(
							overflow == "scroll"
						|| overflow == "hidden"
						|| overflow.Length == 0
						))
				{
					// This clip starts at 0,0 because it is pushed after the translate to x,y.
					SvgRect clip_bounds = new SvgRect( 0 ,0, svg.getWidth(), svg.getHeight() );
					transforms_pushed += rend.pushClip( clip_bounds);
				}
				else
				if ( clip.getIsRect())
				{
                    transforms_pushed += rend.pushClip(clip.getRect());
                }
			}

			NodeWriterFactory.write(rend, svg.getChildren(), z_index, first_pass);


			while (transforms_pushed > 0)
			{
				rend.popTransform(svg);
				transforms_pushed--;
			}

		}



	}
}
