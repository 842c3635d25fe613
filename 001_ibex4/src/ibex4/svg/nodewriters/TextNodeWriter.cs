/*
 * Lays out and writes an SVG text element. write pushes any transform and clip, replaces tref
 * children with tspans copied from the referenced text node, normalises whitespace, then positions
 * each tspan by advancing one shared insertion point. Tspans are grouped into chunks, each
 * starting at a tspan with an explicit x or y, and text-anchor shifts each chunk. When the node is
 * at the requested z-index and needs character shaping, BidiTSpans reorders letters with the bidi
 * algorithm, splits tspans into visual runs, optionally shapes Arabic, and lays the runs out again
 * before they replace the node's children. Pushes counted in m_pop_count are popped at the end.
 */
using System;
using ibex4.svg.nodes;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.renderer;
using ibex4.logical;
using ibex4.bidi;
using ibex4.constants;
using ibex4.creation;

using ibex4.utils.helpers;
using ibex4.logging;

using ibex4.svg.properties;
using ibex4.svg.paths;


namespace ibex4.svg.nodewriters {
    class TextNodeWriter : NodeWriter {


		/// <summary>
		/// Replaces each TRefNode child with the tspans expandTrefElement builds for it, possibly
		/// none, and keeps every other child in its place and order.
		/// </summary>
		void expandTrefElements(
			TextNode node
			) {

		    ExtendedList<object> children = node.getChildren();
		    if ( ExtendedList<object>.empty(children) ) return;

		    ExtendedList<object> new_children = new ExtendedList<object>();
		    foreach ( Node child in children ) {
		        if ( child is TRefNode) {
		            ExtendedList<object> tref_nodes = expandTrefElement( (TRefNode) child);
		            if (!ExtendedList<object>.empty(tref_nodes)) {
		                new_children.add_range( tref_nodes );
		            }
		        } else {
		            new_children.push_back(child );
		        }
		    }
		    // The existing list is cleared and refilled rather than swapped for a new one, so the
		    // node keeps the same list object.
		    children.clear();
		    children.add_range( new_children );
		}
		
		/// <summary>
		/// Resolves xlink:href by stripping the leading '#' (e.g. "#greeting" looks up "greeting")
		/// and finding that text node in the SvgInfo tree. Each direct TSpanNode child of the
		/// target is copied as a new tspan holding only its buffer, parented to the tref; other
		/// kinds of child are ignored. A missing href or an empty id returns an empty list with no
		/// warning.
		/// </summary>
		ExtendedList<object> expandTrefElement(
			TRefNode node
			) {
			ExtendedList<object> new_children = new ExtendedList<object>();

		    string id = node.getString("xlink:href");
		    if ( id == null ) return new_children;
		    id = StringHelper.removeLeading(id, "#");
		    if ( id.Length == 0 ) return new_children;
		    bool found_target = false;

		    SvgInfo info = node.getInfo();
		    if ( info != null) {
		        SvgTree tree = info.tree;
		        if ( tree != null) {
		            TextNode tnode = tree.findTextNode(id);
		            if ( tnode != null) {
		                ExtendedList<object> text_children = tnode.getChildren();
		                // A target with no children returns here before found_target is set, and
		                // no warning is logged.
		                if ( ExtendedList<object>.empty(text_children) ) return new_children;
		                foreach ( Node child in text_children) {
		                    if ( child is TSpanNode) {
		                        TSpanNode tspan = (TSpanNode) child;

		                        TSpanNode new_child = new TSpanNode();
		                        new_child.append( tspan.getBuffer() );
		                        new_child.setParent( node );
		                        new_children.push_back( new_child );
		                    }
		                }
		                found_target = true;
		            }
		        }
		    }
		    // Reached without a target when info is null, the tree is null, or no text node has
		    // that id.
		    if (!found_target) {
		        Logger.getLogger().warning("failed to find text node for xlink:href=\""+id+"\"");
		    }

			return new_children;
		}
		


		/// <summary>
		/// One SvgPoint, starting at the text's x and y, is shared by all tspans, so each tspan
		/// starts where the previous one ended unless it sets its own x or y. getInfo must not be
		/// null here.
		/// </summary>
		void PositionChildren (
			TextNode node
			){
			RenderingContext rc = node.getInfo().rc;

			ExtendedList<object> children = node.getChildren();
			if ( ExtendedList<object>.empty(children)) return;
			SvgPoint text_insert_point = new SvgPoint( node.getX(), node.getY() );
			foreach ( Node child in children ) {
			    if ( child is TSpanNode) {
			        PositionChild( rc, node, (TSpanNode) child, text_insert_point);
			    }
			}
		}
		
		/// <summary>
		/// Absolute x/y replace the current point and dx/dy are then added, e.g. point (10,20) with
		/// dx=5 and no x becomes (15,20). The baseline shifts of the text and the tspan are
		/// subtracted only for the stored insertion point, then added back, so the shared point
		/// stays on the unshifted baseline for the next tspan.
		/// </summary>
		public void PositionChild( RenderingContext rc, TextNode text_node, TSpanNode tspan, SvgPoint text_insert_point) {
			if (tspan.getHasX()){
				text_insert_point.x = tspan.getX();
			}
			if (tspan.getHasY()){
				text_insert_point.y = tspan.getY();
			}			
			if (tspan.getHasDX()){
				text_insert_point.x += tspan.getDX();
			}
			if (tspan.getHasDY()){
				text_insert_point.y += tspan.getDY();
			}
			float text_anchor_shift = getBaselineShift(rc, text_node );
			float tspan_anchor_shift = getBaselineShift(rc, tspan );
			// A positive shift such as super moves the text up, which in SVG coordinates means a
			// smaller y: 10pt font with super gives 6, so y 20 becomes 14.
			text_insert_point.y -= text_anchor_shift;
			text_insert_point.y -= tspan_anchor_shift;
			tspan.setCalculatedInsertionPoint( text_insert_point.x, text_insert_point.y);


			
			if ( text_node != null) {
			    // textLength is forced onto the tspan only when the text element has exactly one
			    // child.
			    if (text_node.getChildren().size() == 1) {
			        if ( text_node.getHas("textLength")) {
			            NumericProperty len = text_node.getTextLength();
			            if (len != null) {
			                tspan.forced_length = len;
			            }
			        }
			    }
			}

			text_insert_point.y += text_anchor_shift;
			text_insert_point.y += tspan_anchor_shift;


			// The measured width is in millipoints; 12000 mps advances x by 12 pt.
			float len_mps = IbexGraphicsPath.MeasureTextMps(rc, tspan, tspan.getBuffer() );
			tspan.setCalculatedLengthMps( len_mps );
			float len_pts = len_mps * 0.001f;
			text_insert_point.x += len_pts;
		}

		/// <summary>
		/// Returns the shift in points, positive meaning upward. A tspan uses the font size of its
		/// nearest TextNode ancestor, not its own; a tspan with no such ancestor, or any other kind
		/// of node, gets 0.
		/// </summary>
		private float getBaselineShift(RenderingContext rc, Node node) {
            //super | sub | <percentage> | <length>

            string baseline_shift = node.getString("baseline-shift", "baseline");
            if ( baseline_shift == null || "baseline".Equals(baseline_shift) ) {
                return 0f;
            }
            // The "baseline" test above runs before trimming, so a padded value like " baseline "
            // only matches at the later "baseline" branch.
            baseline_shift = baseline_shift.Trim();


            SvgFontData font = default(SvgFontData);

            if ( node is TextNode) {
                font = SvgRenderer.getFontHandleAndFontSize(rc, node);
            } else if ( node is TSpanNode ) {
                TextNode parent = null;
                for (Node i = node.getParentNode(); i != null; i = i.getParentNode()) {
                    if (i is TextNode) {
                        parent = (TextNode) i;
                        break;
                    }
                }
                if ( parent == null) return 0f;
                font = SvgRenderer.getFontHandleAndFontSize(rc, parent);
            } else {
                return 0f;
            }
            float f = font.font_size_pts;

            float ret = 0f;

            // A percentage is taken of the font size: "50%" with a 12pt font gives 6; sub and
            // super are -0.6 and 0.6 of the font size, and any other value is parsed as a plain
            // number.
            if ( baseline_shift.EndsWith("%")) {
                baseline_shift = StringHelper.removeLast(baseline_shift, 1);
                ret = SvgRect.parseToFloat( baseline_shift ) / 100f * f;
            } else if ( "sub".Equals(baseline_shift)) {
                ret = -0.6f * f;
            } else if ( "super".Equals( baseline_shift) ) {
                ret = 0.6f * f;
            } else if ( "baseline".Equals( baseline_shift) ) {
                ret = 0f;
            } else {
                ret = SvgRect.parseToFloat( baseline_shift);
            }

            return ret;
		}

    /// <summary>
    /// Linear search; a null array counts as not containing the value.
    /// </summary>
    bool ArrayContains( int[] array, int value) {
        if ( array == null) return false;
        for ( int i = 0; i < array.Length; i ++) {
            if (value == array[i]) return true;
        }
        return false;
    }

		/// <summary>
		/// Builds parallel lists with one letter and one bidi type per character across all tspans,
		/// each letter recording its source tspan. The reference algorithm gives a reordering that
		/// lists logical letter indices in visual order. Walking it, control codes are dropped,
		/// mirrorable characters are mirrored, and letters are appended to the tspan they came
		/// from. If that tspan was already used for an earlier run and differs from the most recent
		/// one, a clone receives the letter, so that non-contiguous visual pieces of one tspan
		/// become separate tspans.
		/// </summary>
		public ExtendedList<TSpanNode> BidiTSpans(
            RenderingContext rc,
            TextNode textNode,
            ExtendedList<TSpanNode> tspans,
            int bidi_start_embedding_level
    ) {


            ExtendedList<BidiType> bidi_types = new ExtendedList<BidiType>();
            ExtendedList<object> word_breaks = new ExtendedList<object>();
            ExtendedList<Letter> letters = new ExtendedList<Letter>();
            ExtendedList<int> paragraphs = new ExtendedList<int>();
            BidiTypeResolver bidiResolver = new BidiTypeResolver();

            // An FOBlock with no place in any tree, used only to resolve each tspan's font
            // properties into a font size.
            FOBlock fake_parent = new FOBlock( rc );


            //these lists will be parallel i.e. they will contain
            //the same number of items - with corresponding items
            //representing a different aspect of the same thing
            foreach ( TSpanNode node in tspans ) {
                // StyleNode items are skipped and contribute no letters.
                if ( node is StyleNode ) continue;
                node.letters.clear();
                string buf = node.getBuffer();
                for ( int i = 0 ; i < buf.Length; i++ ) {
                    char ch = buf[i];
                    BidiType bType = bidiResolver.getType( ch );
                    Letter letter = new Letter( (int) ch, bType );
                    letter.original_tspan = node;
                    FontSizeProperty fp = node.getFontSizeProperty();

                    fake_parent.setProperty( PropName.FONT_FAMILY, node.getFontFamily().getString() );
                    fake_parent.setProperty( PropName.FONT_SIZE, node.getFontSizeProperty().getString() );
                    fake_parent.setProperty( PropName.FONT_STYLE, node.getFontStyle().getString() );
                    fake_parent.setProperty( PropName.FONT_WEIGHT, node.getFontWeight().getString() );

                    // The resolved size is in millipoints and is scaled to points.
                    letter.font_size = fake_parent.get( PropName.FONT_SIZE ).getMps(fake_parent) * 0.001f;

                    letter.bidi_type = bidiResolver.getType( ch );
                    bidi_types.push_back( letter.bidi_type );
                    letters.push_back( letter );
                    node.letters.push_back( letter );
                }
            }

            // All letters form a single paragraph, so the only boundary is the total letter count.
            paragraphs.push_back( bidi_types.size() );
            ExtendedList<TSpanNode> ret = new ExtendedList<TSpanNode>();

            if ( bidi_types.empty() ) return ret;


            BidiType[] bidi_types_array = bidi_types.ToArray();
            Letter[] letters_array = letters.ToArray();
            int[] paragraphs_array = paragraphs.ToArray();

            if ( bidi_types_array.Length == 0) return ret;

            BidiReferenceAlgorithm pAlgorithm = new BidiReferenceAlgorithm( bidi_types_array, bidi_start_embedding_level);
            pAlgorithm.runAlgorithm();

            int[] reordering = pAlgorithm.getReordering( paragraphs_array );
            if ( reordering == null || reordering.Length == 0 ) return ret;
            TSpanNode original_node = null;
            BidiType []result_types = pAlgorithm.getResultTypes();
            for ( int i = 0 ; i < reordering.Length; i++ ){
                Letter letter = letters_array[ reordering[i] ];
                if ( BidiControlCodes.getIsControlCode( letter.code_point )) continue;

                // Only code points below MAX_CHAR_VALUE fit in a char and can be passed to mirror.
                if ( letter.code_point < ibex4.creation.CharacterProcessor.MAX_CHAR_VALUE ) {
                    letter.code_point = pAlgorithm.mirror( result_types, reordering[i], (char) letter.code_point);
                }

                TSpanNode node = letter.original_tspan;
                if ( node == null) continue;

                if ( ret.contains(node) ) {
                    if ( ! node.empty() && ( original_node == null || node != original_node ) ) {

                        TSpanNode new_node = node.Clone();
                        ret.push_back( new_node );
                        original_node = new_node;
                        new_node.letters.push_back( letter );
                    } else {
                        original_node = node;
                        node.letters.push_back( letter );
                    }
                } else {
                    // The first time a tspan appears in visual order, its logically ordered
                    // letters are discarded so that it holds only visually ordered ones.
                    node.letters.clear();
                    ret.push_back( node );
                    original_node = node;
                    node.letters.push_back( letter );
                }
            }
            
            // Arabic shaping runs unless disabled in the rendering settings.
            if ( !rc.Settings.DisableBIDIShaping ) {
            ShapeOneLine (rc, bidi_start_embedding_level, ret);
            }

            // The runs are laid left to right from the text's x, each after the previous width,
            // keeping their own y. Widths are in millipoints: runs of 3000 and 5000 mps start at x
            // and x+3, and x_offset ends at 8.
            float x_offset = 0f;
            foreach ( TSpanNode node in ret ) {
                float f = IbexGraphicsPath.MeasureTextMps(rc, node, node.getBuffer() );
                node.setCalculatedLengthMps( f );
                float len_pts = node.getCalculatedLengthMps();
                float x = textNode.getX();
                SvgPoint pt = node.getInsertionPoint();
                node.setCalculatedInsertionPoint( x + x_offset, pt.y );

                SvgPoint pp = node.getInsertionPoint();
                x_offset += len_pts / 1000f;
            }

            // For rtl the whole line moves left by its total width, so it ends at the text's x:
            // x=100 and width 8 gives a start of 92.
            if ( textNode.getDirectionProperty().getString() == "rtl") {
                foreach ( TSpanNode node in ret) {
                    SvgPoint pt = node.getInsertionPoint();
                    node.setCalculatedInsertionPoint( pt.x - x_offset, pt.y );

                }
            }
            return ret;
		}

		/// <summary>
		/// Each tspan whose text is Arabic but not numerals is shaped on its own with its writing
		/// mode; every other tspan is left unchanged.
		/// </summary>
		private void ShapeOneLine(RenderingContext rc, int bidi_start_embedding_level, ExtendedList<TSpanNode> line) {
		    if ( line == null || line.empty() ) return;
            BidiTypeResolver bidiResolver = rc.getBidiTypeResolver();
		    int size = line.size();
		    for ( int i = 0; i < size; ) {
		        TSpanNode rs = (TSpanNode) line.getAt(i);
		        bool is_arabic = rs.getIsArabicNotANumeral( bidiResolver );
		        if ( !is_arabic ){
		            i++;
		            continue;
		        }
		        // is_arabic
		        int end_of_arabic_word = 1;
		        int start_of_arabic_word =i;
		        i++;
		        if ( end_of_arabic_word == 1 ) {
		            //a complete word has been found, shape it with cursive joining and ligatures if it is main-arabic
		            WritingModeProperty wmp = rs.getWritingModeProperty();
		            rs.ShapeOneWord( rc, bidi_start_embedding_level, wmp.getString() );//for arabic/urdu/persian
		        }
		    }
		}

		/// <summary>
		/// The anchor is the inherited text-anchor (default start), unless the chunk's first tspan
		/// sets its own. Every tspan in the chunk shifts by the chunk's total width in points:
		/// middle by half, end by all of it, e.g. 40pt with middle shifts each by -20. start, or a
		/// zero total width, leaves positions unchanged.
		/// </summary>
		void ApplyTextAnchorToTSpans( Node node, ExtendedList<TSpanNode> tspans ) {
		    if ( tspans == null || tspans.empty() ) return;
		    string value = node.getStringInherited( "text-anchor", "start" );
		    TSpanNode first_tspan = tspans[0];
		    string tspan_opinion = first_tspan.getString("text-anchor", "unspecified" );
		    if ( tspan_opinion != "unspecified") {
		        value = tspan_opinion;
		    }

		    float len = 0;
		    foreach ( TSpanNode tspan in tspans ) {
		        len += tspan.getCalculatedLengthMps() * 0.001f;
		    }
		    if (len > 0 ) {

		        if ( "middle".Equals(value) || "end".Equals(value) ) {

		            float shift = 0f;

		            if ("middle".Equals(value)) {
		                shift = -len/2f;
		            } else if ("end".Equals(value) ) {
		                shift = -len;
		            }
		            if (shift != 0f) {
		                foreach ( TSpanNode tspan in tspans ) {
                            if ("middle".Equals(value)) {
                                tspan.getInsertionPoint().x += shift;
		                    } else {
                                tspan.getInsertionPoint().x += shift;
		                    }
		                }
		            }
		        }
		    }
		}

		/// <summary>
		/// Trefs are expanded before normalising and positioning so that copied text is measured
		/// and placed too, and anchoring runs only after positioning has computed widths.
		/// </summary>
		public override void write(SvgRenderer rend, Node node, int z_index, bool first_pass){
		    if ( node.getSupportsTransform() ) {
		        m_pop_count += rend.pushTransform( node );
		    }
		    TextNode tnode = (TextNode) node;
		    
		    m_pop_count += clip( rend, node);

		    //expand trefs into their own element
		    expandTrefElements( tnode );

		    //normalise whitespace for pretty printing
		    tnode.normalise();

		    PositionChildren(tnode);

		    ExtendedList<object> children = node.getChildren();

		    if (!ExtendedList<object>.empty(children)) {
    		    ExtendedList<object> list = new ExtendedList<object>();
		        TextChunk current_chunk = null;
		        foreach ( object o in children ) {
		            // Items that are not tspans neither join nor break a chunk.
		            if ( !( o is TSpanNode)) {
		                continue;
		            }
		            TSpanNode tspan = (TSpanNode) o;
		            if (current_chunk == null) {
		                current_chunk = new TextChunk();
		                current_chunk.tspans.push_back( tspan );
		                list.push_back( current_chunk );
		            } else {
		                // An explicit x or y starts a new anchoring chunk, since the text jumps to
		                // a new absolute position there.
		                if ( tspan.getHasX() || tspan.getHasY() ) {
		                    current_chunk = new TextChunk();
		                    current_chunk.tspans.push_back( tspan );
		                    list.push_back( current_chunk );
		                } else {
		                    current_chunk.tspans.push_back( tspan );
		                }
		            }
		        }

		        foreach ( TextChunk chunk in list ) {
		            if ( ExtendedList<TSpanNode>.empty(chunk.tspans) ) continue;

		            ApplyTextAnchorToTSpans(node, chunk.tspans);
		        }
		    }

            // Shaping and writing happen only on the pass for this node's z-index, but the pops
            // below run on every pass.
            if ( node.getZIndex() == z_index) {

                //char.mirror and arabic character shaping
                if ( node.NeedCharacterShaping() ) {

                    ExtendedList<TSpanNode> children_tspans = new ExtendedList<TSpanNode>();

                    foreach ( Node child in node.getChildren() ) {
                        if ( child is TSpanNode) {
                            children_tspans.push_back( (TSpanNode) child);
                        }
                    }

                    WritingModeProperty wmp = node.getWritingModeProperty();
                    // The "rl-tb" writing mode starts the bidi algorithm at embedding level 1
                    // (right to left); every other mode starts at level 0.
                    int bidi_start_embedding_level = wmp.getString() == "rl-tb" ? 1 : 0;
                    ExtendedList<TSpanNode> ret = BidiTSpans( node.getInfo().rc, tnode, children_tspans, bidi_start_embedding_level);

                    if ( node is TextNode) {
                        
                        // BidiTSpans lays out the runs again from the text's x, so text-anchor is
                        // applied again to the reordered list before it replaces the children.
                        ApplyTextAnchorToTSpans(node, ret);

                        TextNode bnode = (TextNode) node;
                        bnode.setChildren( ret );
                    }
                }

		        write_children(rend, node, z_index, first_pass);
		    }

		    // Pops as many times as the transform and clip pushes added to the counter, leaving it
		    // at zero for the next node.
		    while (m_pop_count > 0) {
		        rend.popTransform(node);
		        m_pop_count--;
		    }
        }



		
    }
}
