/*
 * Paints the background of one laid-out object into output lists: a filled rectangle for the
 * background color and positioned image invocations for the background image. createBackground
 * decides which of the two apply, stores the column offsets, works out the border widths, and then
 * adds the color and then the image. Image position comes from keyword or length positions, and
 * tiling follows background-repeat. Each image copy is placed by pushing transforms onto the
 * shared TransformationStack and popping them again, so the stack is left as it was found.
 */
using ibex4.renderer;
using ibex4.constants;
using ibex4.properties;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.writers;
using ibex4.regularex;
using ibex4.imageloaders;
using ibex4.layout;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.collections;
using ibex4.logging;

namespace ibex4.utils.creators
{
	/// <summary>
	/// Creates background images.
	/// </summary>
	internal class BackgroundCreator : DecorationCreator
	{
		/// <summary>
		/// Receives the image invocations, while color rectangles go to the border block.
		/// </summary>
		private ExtendedList<object> _put_background_images_here;


		/// <summary>
		/// Border data is read only when a source is given, although createBackground later reads
		/// the source without a null check.
		/// </summary>
		public BackgroundCreator(
			RenderingContext rc,
			ObjectWithAttributes source,
			SegmentListWrapper block,
			ExtendedList<object> put_background_images_here
		)
		{
			_rc = rc;
			_source = source;
			if (_source != null)
				_borders = _source.getBorders();
			_put_background_images_here = put_background_images_here;
			_border_block = block;
		}

		public void createBackground(
			RenderingContext rc,
			TransformationStack tstack,
			ObjectWithAttributes prioritySource,
			int col_num_left, int col_num_right
		)
		{
			// The color counts only when it is set and not transparent.
			bool have_background_color = true;
			bool have_background_image = true;

			if (_source.background_color == null || _source.background_color.getIsTransparent())
				have_background_color = false;

			ibex4.properties.Property bid = _source.get(PropertyConstant.BACKGROUND_IMAGE);

			// A text node whose containing block holds this very background-image property does
			// not paint it again, so that block is the only one that paints the image.
			if (bid.getIsNone() || (_source is PCDATA && _source.getContainingBlockLevelNode().getHasPropertyInstance(bid)))
				have_background_image = false;
			if (!have_background_color && !have_background_image)
				return;
			// The column offsets are stored before the border widths are calculated and anything
			// is drawn.
			_column_offset_within_cell_left = col_num_left;
			_column_offset_within_cell_right = col_num_right;

			calculateRotatedBorderWidths();

			if (have_background_color)
				addBackgroundColor(rc);

			if (have_background_image)
				addBackgroundImage(rc, tstack, bid);
		}

		void addBackgroundColor(RenderingContext rc)
		{
			if (_source.background_color == null || _source.background_color.getIsTransparent())
				return;
			// An object with no height or no width gets no rectangle.
			if ((_source.allocation_block_progression_dimension <= 0) ||
				(_source.allocation_ipd <= 0))
				return;

			// The rectangle covers the area inside the borders. Its y runs negative because the
			// block grows downward: for example, an allocation of 20000 with top and bottom
			// borders of 500 gives an end y of -19000, and a width of 50000 with side borders of
			// 1000 gives an end x of 48000.
			_start.ax = 0;
			_end.ax = this._source.allocation_ipd - _right_width - _left_width;

			_start.ay = 0;
			_end.ay = -(this._source.allocation_block_progression_dimension - _bottom_width - _top_width);

			FilledRectangle rect = new FilledRectangle(
				rc,
				_start,
				_end,
				_source.background_color
			);
			_border_block.push_back(rect);
		}

		void addBackgroundImage(RenderingContext rc, TransformationStack tstack, ibex4.properties.Property backgroundImageProp)
		{
			if (backgroundImageProp == null || backgroundImageProp.getIsNone())
				return;

			// The layer stays at -1 when the property is missing or cannot be read as an integer,
			// because the exception is swallowed.
			int layer = -1;
			if (_source.GetHasProperty(PropertyConstant.LAYER))
			{
				try
				{
					layer = _source.get(PropertyConstant.LAYER).getInteger(_source);
				}
				catch (System.Exception)
				{
				}
			}

			string uriarg = backgroundImageProp.getString(_source);   // Might be url('images/img.png'). Can also use double quotes.
			string query = uriarg;

			// Matches url(...) with an optional quote, and the back-reference makes the closing
			// quote match the opening one.
			RegexWrapper wurl = rc.getRegexWrapperFactory().make("^url\\(\\s*(['|\"]?)(.*)\\1\\s*\\)$");
			if (!wurl.getIsMatch(query))
			{
				// A bare value such as images/a.png is wrapped as url(images/a.png) and tested
				// again; if it still does not match, a warning is logged and nothing is drawn.
				if (query != null && !query.StartsWith("url("))
				{
					query = "url(" + query + ")";
					if (!wurl.getIsMatch(query))
					{
						Logger.getLogger().warning("background image '" + uriarg + "' cannot be parsed");
						return;
					}
				}
			}
			RegexResult rr = wurl.execute(query);
			// Group 2 is the path without the quotes or the url wrapper, so url('images/img.png')
			// gives images/img.png.
			string uri = rr.value(0, 2);       // Don't get quote marks or "url(" or ")".

			// Nothing is drawn when the image cannot be loaded, and only the first image returned
			// is used.
			ExtendedList<LogicalImage> images = _rc.getImage(uri, null, layer, null);
			if (images == null || images.Count == 0)
				return;

			ibex4.properties.Property pbgx = _source.get(PropertyConstant.BACKGROUND_POSITION_HORIZONTAL);
			ibex4.properties.Property pbgy = _source.get(PropertyConstant.BACKGROUND_POSITION_VERTICAL);
			ibex4.properties.Property pbgr = _source.get(PropertyConstant.BACKGROUND_REPEAT);

			string strxpos = pbgx.getSpecifiedWithUnits();
			string strypos = pbgy.getSpecifiedWithUnits();
			string strrepeat = pbgr.getString(_source);

			LogicalImage logical_image = images.getAt(0);

			int image_width = logical_image.getWidthMps();
			int image_height = logical_image.getHeightMps();

			// Set the defaults...
			int xoffset = 0;
			int yoffset = 0;

			// Keyword positions are measured inside the borders.
			int wid = _source.allocation_ipd - _left_width - _right_width;
			int hei = _source.allocation_block_progression_dimension - _top_width - _bottom_width;

			if ("left".Equals(strxpos) || "0%".Equals(strxpos))
			{
				xoffset = 0;
			}
			else if ("center".Equals(strxpos) || "50%".Equals(strxpos))
			{
				// For example, an inner width of 40000 and an image of 10000 give 20000 - 5000 =
				// 15000 for center, and 30000 for right.
				xoffset = wid / 2 - image_width / 2;
			}
			else if ("right".Equals(strxpos) || "100%".Equals(strxpos))
			{
				xoffset = wid - image_width;
			}
			else
			{
				// We have a length...
				int extra_inline_space = _source.allocation_ipd - image_width;
				// A length or percentage is resolved through a temporary text node under a
				// throwaway line whose content width is the spare space, which gives a percentage
				// that spare space to measure against. The spare space is taken from the full
				// allocation width, and with none spare the offset stays 0.
				if (extra_inline_space > 0)
				{
					ObjectWithAttributes inlinepdata = new PCDATA(_rc, 0.0f, _rc.getLogicalPage());
					ObjectWithAttributes foline = new FOLine(_rc);
					inlinepdata.setPermitInvalidHierarchy(true).setDisconnectedFromParents(true).setParent(foline);
					foline.content_ipd = extra_inline_space;
					xoffset = pbgx.getMps(inlinepdata);
				}
			}
			if ("top".Equals(strypos) || "0%".Equals(strypos))
			{
				yoffset = 0;
			}
			else if ("center".Equals(strypos) || "50%".Equals(strypos))
			{
				yoffset = hei / 2 - image_height / 2;
			}
			else if ("bottom".Equals(strypos) || "100%".Equals(strypos))
			{
				yoffset = hei - image_height;
			}
			else
			{
				// We have a length...
				int extra_block_space = _source.allocation_block_progression_dimension - image_height;
				// The same approach is used vertically, with a throwaway block whose height is the
				// spare block space.
				if (extra_block_space > 0)
				{
					ObjectWithAttributes inlinepdata = new PCDATA(_rc, 0.0f, _rc.getLogicalPage());
					ObjectWithAttributes fob = new FOBlock(_rc);
					inlinepdata.setPermitInvalidHierarchy(true).setDisconnectedFromParents(true).setParent(fob);
					fob.allocation_block_progression_dimension = extra_block_space;
					yoffset = pbgy.getMps(inlinepdata);
				}
			}

			// Tile that image...
			if ("repeat-y".Equals(strrepeat))
			{
				// Tiling down resets only y, so the horizontal position worked out above is kept,
				// and copies are added until one starts past the allocation height.
				yoffset = 0;
				while (yoffset < _source.allocation_block_progression_dimension)
				{
					outputImage(rc, tstack, logical_image, xoffset + _left_width, yoffset + _top_width);
					// A zero-height image would never move y forward, so the loop stops after the
					// first copy.
					if (image_height == 0)
						break;
					yoffset += image_height;
				}
			}
			else if ("repeat-x".Equals(strrepeat))
			{
				// Tiling across resets x, keeps the vertical position, and stops after one copy
				// when the width is zero.
				xoffset = 0;
				while (xoffset < _source.allocation_ipd)
				{
					outputImage(rc, tstack, logical_image, xoffset + _left_width, yoffset + _top_width);
					if (image_width == 0)
						break;
					xoffset += image_width;
				}
			}
			else if ("repeat".Equals(strrepeat))
			{
				// Full tiling starts at the top-left corner and fills row by row; a zero width or
				// height ends that loop after one copy, logged at info level.
				yoffset = 0;
				while (yoffset < _source.allocation_block_progression_dimension)
				{
					xoffset = 0;
					while (xoffset < _source.allocation_ipd)
					{
						outputImage(rc, tstack, logical_image, xoffset + _left_width, yoffset + _top_width);
						if (image_width == 0)
						{
							Logger.getLogger().info("background image width is zero");
							break;
						}
						else
							xoffset += image_width;
					}
					if (image_height == 0)
					{
						Logger.getLogger().info("background image height is zero");
						break;
					}
					else
						yoffset += image_height;
				}
			}
			else
			{
				// Just output it once...
				outputImage(rc, tstack, logical_image, xoffset + _left_width, yoffset + _top_width);
			}
		}

		/// <summary>
		/// Offsets are measured from the object's top-left corner. Copies that lie wholly outside
		/// the object on any side are dropped before any PDF object is created.
		/// </summary>
		void outputImage(RenderingContext rc, TransformationStack tstack, LogicalImage logical_image, int offset_from_left, int offset_from_top)
		{
			int offset_x = offset_from_left;
			int offset_y = offset_from_top;
			if (offset_from_left + logical_image.getWidthMps() < 0) return;
			if (offset_from_left > _source.allocation_ipd) return;
			if (offset_from_top + logical_image.getHeightMps() < 0) return;
			if (offset_from_top > _source.allocation_block_progression_dimension) return;

			// An image XObject is created for each copy that is drawn, together with the name the
			// invocation uses to refer to it.
			PDFTransparencyGroupXObject pdf_tg_xobject = AbstactImageInvocationWriter.createXObjectAndMaybeTransparencyGroup(
				rc,
				logical_image
			);

			Name image_ptr = AbstactImageInvocationWriter.getImageNamePointer(logical_image, pdf_tg_xobject);

			// The outer transform moves to the copy's offset relative to the object on top of the
			// stack, and the pop at the end removes it again.
			Transform t = TransformationHelper.makeBorderTransform(tstack, tstack.peek().transformed_object, offset_x, offset_y);
			tstack.push(t);

			// So now, we want to render the image at the default size.
			//	1) VectorImages have render sizes and use them.
			//	2) Bitmaps have sizes that we specify.

			if (logical_image is VectorImage)
			{
				VectorImage vi = (VectorImage)logical_image;
				VectorImageInvocation pser = new VectorImageInvocation(
					vi, image_ptr, pdf_tg_xobject, 0, true
				);
				// a vector image is drawn up from its lower left corner, as a bitmap is
				Transform t2 = TransformationHelper.makeBorderTransform(tstack, tstack.peek().transformed_object, 0, logical_image.getHeightMps());
				// A second transform shifts down by the image height, because images are drawn up
				// from their lower-left corner. The invocation captures the top of the stack
				// before that transform is popped.
				tstack.push(t2);
				pser.setRawToScaledRatioWidth(1.0f).setRawToScaledRatioHeight(1.0f)
				    .setScaledWidth(logical_image.getWidthMps()).setScaledHeight(logical_image.getHeightMps())
				    .setTransform(tstack.peek());
				tstack.pop();
				_put_background_images_here.push_back(pser);
			}
			else
			{
				// Note that the transformation is different - the normal images have an inversion...
				Transform t2 = TransformationHelper.makeBorderTransform(tstack, tstack.peek().transformed_object, 0, logical_image.getHeightMps());
				// Bitmaps use the same shift down by the image height, with a BitmapInvocation at
				// the image's natural millipoint size.
				tstack.push(t2);

				AbstractImageInvocation ii = new BitmapInvocation(
					logical_image,
					image_ptr, pdf_tg_xobject, 0, true
				);
				ii.setScaledWidth(logical_image.getWidthMps()).setScaledHeight(logical_image.getHeightMps()).setTransform(tstack.peek());
				tstack.pop();
				_put_background_images_here.push_back(ii);
			}

			// This pop matches the outer push, so the stack ends each call at the depth it started
			// with.
			tstack.pop();
		}
	}
}
