using ibex4.utils.creators;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Text;
using ibex4.color;
using ibex4.collections;
using ibex4.constants;
using ibex4.destinations.pdf;
using ibex4.exceptions;
using ibex4.fonts;
using ibex4.interfaces;
using ibex4.formattingobjects.tables;
using ibex4.formattingobjects.tableandcaption;
using ibex4.formattingobjects.inline;
using ibex4.formattingobjects;
using ibex4.logical;
using ibex4.logging;
using ibex4.properties.bases;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.properties.compound;
using ibex4.regions;
using ibex4.regularex;
using ibex4.renderer;
using ibex4.visitors;
using ibex4.xml;
using ibex4.utils;
using ibex4.utils.helpers;

namespace ibex4.logical
{
	/// <summary>
	/// ICloneable is met through Clone, which copies fields shallowly, shares the property map and
	/// gives the copy a new object number.
	/// </summary>
	internal class ObjectWithAttributes : ICloneable
	{
		public string xsl_class = XSLClass.UNDEFINED;

		/// <summary>
		/// A snapshot of the XML context's prevailing inline stack, taken by setPrevailingInlines
		/// only for InlineLevelNode objects; every element is cast to FOInline when read, and it
		/// drives link destinations and the leading and trailing edges built in generateNewEdges.
		/// </summary>
		protected ExtendedList<object> m_prevailingInlines;
		protected bool _completely_loaded;

		/// <summary>
		/// A three-state cache for getIsAbsolutelyPositioned: it stays dunno until the first call
		/// on a block container resolves absolute-position, and is then reused.
		/// </summary>
		private constants.ePositionedByUser _is_absolutely_positioned = constants.ePositionedByUser.dunno;

		/// <summary>
		/// Holds the object number of the enclosing FOBasicLink, copied in
		/// setProperties_ZOrder_Parent; getInsideABasicLink treats zero as not inside a link.
		/// </summary>
		private long _containing_hyperlink_number;
		private string _hyperlink_internal_destination;
		/// <summary>
		/// Cleared to false whenever a link destination is copied on, so the link for this object
		/// can be written once more.
		/// </summary>
		private bool _hyperlink_has_been_written;

		/// <summary>
		/// Floats registered on this object through addFloatToReferenceArea; null until the first
		/// float, duplicates are refused, and deleteFloatsAfterAndIncluding and
		/// removeFloatsForBlocksSplitOff shorten or rebuild it.
		/// </summary>
		public ExtendedList<object> _floats_contained_in_this_ref_area;
    
		/// <summary>
		/// Set by calcBackgroundTraits from the resolved background-color;
		/// getHasBackgroundColorOrImage treats a null or transparent colour here as no background
		/// from this field.
		/// </summary>
		public FOColour background_color;

		public FOColour foreground_color;

		/// <summary>
		/// The four padding fields are filled by calcTraits from the resolved padding properties
		/// through getMps, clamped to zero when negative, with start and end swapped onto right and
		/// left for rl-tb.
		/// </summary>
		public int padding_top;

		public int padding_bottom;

		public int padding_left;

		public int padding_right;
	
		/// <summary>
		/// Head of a linked list of Borders joined by next, one node per column offset (only table
		/// cells get more than one); null means the object draws no border, and every width getter
		/// returns 0 in that case.
		/// </summary>
		private Borders _myborders;

		/// <summary>
		/// Makes calcTraits run once; MemberwiseClone copies it, so a clone of an object whose
		/// traits are computed does not recompute them.
		/// </summary>
		private bool traits_calculated;

		/// <summary>
		/// Set in setProperties_ZOrder_Parent to the parent's z_index plus this object's own
		/// z-index value, so with a parent at 2 and z-index="3" the result is 5.
		/// </summary>
		public int z_index;

		/// <summary>
		/// Maps a marker-class-name string to an ExtendedList of FOMarker objects in the order
		/// addMarker received them.
		/// </summary>
		private ExtendedMap<object,object> _markers;

		/// <summary>
		/// When true, the start, end, before and after border width getters return 0, which removes
		/// the border from indents and border-and-padding sums.
		/// </summary>
		protected bool _borders_are_collapsed_to_cells;

		/// <summary>
		/// Line and position in the XML source, used only to build messages through getXMLLocation.
		/// </summary>
		protected int _location_line;

		protected int _location_pos;

		private bool _permitInvalidHierarchy;

		/// <summary>
		/// Set by disconnectFromParent after the inherited properties have been copied onto this
		/// object.
		/// </summary>
		private bool _disconnectedFromParents;

		/// <summary>
		/// True when the resolved writing-mode is rl-tb, set by calcTraits; text-align helpers
		/// prefer the containing block's value.
		/// </summary>
		public bool traits_rtl;

		/// <summary>
		/// Stays -1 unless the rendering context reports change bars in the document, in which case
		/// setProperties_ZOrder_Parent stores the prevailing change bar set number.
		/// </summary>
		private int _change_bar_prevailing_generation = -1;

		public int start_marker_extended_allocation_ipd = 0;

		/// <summary>
		/// setAreaFieldsAndColorsFrom copies this from the other object even when offsets are
		/// zeroed.
		/// </summary>
		public constants.transformation_basis transform_basis = constants.transformation_basis.parent_object;

		/// <summary>
		/// Which part of a split this object is: all when unsplit, head for the leading part, tail
		/// for the trailing part; padding, border, break and keep getters read it.
		/// </summary>
		private constants.ePart _part = constants.ePart.all;

		/// <summary>
		/// Taken from the rendering context's counter at construction and again on Clone; stays 0
		/// when the context is null, and negateObjectNumber flips its sign.
		/// </summary>
		private long m_object_number = 0;

		/// <summary>
		/// The four cached-indent fields back getIndentBefore and getIndentAfter; once set they are
		/// returned without recomputation until invalidateIndentCaches clears the flags.
		/// </summary>
		public bool _cached_before_indent_is_set;

		public int _cached_before_indent;

		public bool _cached_after_indent_is_set;

		public int _cached_after_indent;

		public int allocation_ipd;

        /// <summary>
        /// When true, recalculateOwnBlockProgressionDimension skips the subclass recalculation and
        /// keeps the current block-progression dimension.
        /// </summary>
        private bool _bpd_locked;

		public int allocation_block_progression_dimension;

		public int start_encroachment;

		public int end_encroachment;

		public int space_before;

		public int space_after;

        private int _allocation_offset_left_edge;
        /// <summary>
        /// Every write, including those from offsetObject and setAreaFieldsAndColorsFrom, goes
        /// through this setter and stores the value as given; getCumulativeOffsetFromReferenceArea
        /// sums this field for horizontal offsets.
        /// </summary>
        public int allocation_offset_left_edge
        {
            get { return _allocation_offset_left_edge; }
            set
            { 
                if (value == -42000)
                {
                    Console.WriteLine("(word814)->" + value.ToString());
                }
                _allocation_offset_left_edge = value; 
            }
        }

		/// <summary>
		/// Added to allocation_offset_left_edge of each ancestor when horizontal cumulative offsets
		/// are summed.
		/// </summary>
		public int content_offset_left_edge;

        // ie how to get from 0,0 to the border corner of this box
		public int allocation_offset_top_edge;

		// how to get from the border corner to the content origin
		public int content_offset_top_edge;

		/// <summary>
		/// The content origin offsets and rotation are copied or reset to zero by
		/// setAreaFieldsAndColorsFrom depending on its set_rotation_and_origin argument.
		/// </summary>
		public int content_origin_offset_x;

		public int content_origin_offset_y;

		public float content_rotation_ccw_degrees = 0.0f;

		public int cumulative_block_progression_dimension;

		public int content_ipd;

		// this is the size of a rectangle the content would fit into, without rotation and without causing translation.
		public int content_block_progression_dimension;

		/// <summary>
		/// Created lazily by the first method that stores a property; null means no attributes, and
		/// lookups then fall through to ancestors or defaults. The same map instance may be held by
		/// several objects.
		/// </summary>
		private ExtendedMap<short, Property> m_properties;

		protected ObjectWithAttributes m_parent;

		protected RenderingContext m_rc;

		/// <summary>
		/// A null context is tolerated here: the object number stays 0 and createProperty and
		/// createPropertiesFromExpander do nothing, but methods that call m_rc.Settings or
		/// m_rc.getFactory() directly need a non-null context.
		/// </summary>
		public ObjectWithAttributes(RenderingContext rc)
		{
			m_rc = rc;
			allocateNewObjectNumber(rc);
		}

		private void allocateNewObjectNumber(RenderingContext rc)
		{
			if (rc == null)
			{
				return;
			}
            m_object_number = rc.getNextObjectNumber();
		}

		/// <summary>
		/// Returns the stored parent; the getParent* searches below start from it and skip this
		/// object, whereas most getContaining* searches start at this object itself.
		/// </summary>
		public ObjectWithAttributes getParent()
		{
			return m_parent;
		}

		/// <summary>
		/// Returns null when the parent is missing or not a table row, because the as cast yields
		/// null.
		/// </summary>
		public FOTableRow getParentAsRowOrNull()
		{
			FOTableRow row = getParent() as FOTableRow;
			return row;
		}

		/// <summary>
		/// Returns the nearest strict ancestor that is a BlockLevelNode, or null at the root.
		/// </summary>
		public ObjectWithAttributes getParentBlock()
		{
			for (ObjectWithAttributes obj = this.m_parent; obj != null; obj = obj.m_parent)
			{
                if (obj is BlockLevelNode)
				{
					return obj;
				}
			}
			return null;
		}
		public FOLine getParentLine()
		{
			for (ObjectWithAttributes owa = this.m_parent; owa != null; owa = owa.m_parent)
			{
				if (owa is FOLine)
				{
					return (FOLine)owa;
				}
			}
			return null;
		}


		public FOTableCell getParentCell()
		{
			for (ObjectWithAttributes owa = this.m_parent; owa != null; owa = owa.m_parent)
			{
				if (owa is FOTableCell)
				{
					return (FOTableCell)owa;
				}
			}
			return null;
		}


        public FOTable getParentTable()
        {
            for (ObjectWithAttributes owa = this.m_parent; owa != null; owa = owa.m_parent)
            {
                if (owa is FOTable)
                {
                    return (FOTable)owa;
                }
            }
            return null;
        }

		/// <summary>
		/// Returns the nearest strict ancestor that is an FORegion; getContainingRegion is the
		/// variant that also tests this object.
		/// </summary>
		public ObjectWithAttributes getParentRegion()
		{
			for (ObjectWithAttributes obj = this.m_parent; obj != null; obj = obj.m_parent)
			{
                if (obj is FORegion)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns this so the call can be chained; the flag is read back through
		/// getPermitInvalidHierarchy.
		/// </summary>
		public ObjectWithAttributes setPermitInvalidHierarchy(bool permit)
		{
			this._permitInvalidHierarchy = permit;
			return this;
		}

		public bool getPermitInvalidHierarchy()
		{
			return this._permitInvalidHierarchy;
		}

		public ObjectWithAttributes setDisconnectedFromParents(bool value)
		{
			_disconnectedFromParents = value;
			return this;
		}

		/// <summary>
		/// Virtual so subclasses can react to reparenting; setProperties_ZOrder_Parent calls it
		/// after skipping wrapper parents.
		/// </summary>
		public virtual ObjectWithAttributes setParent(ObjectWithAttributes new_parent)
		{
			m_parent = new_parent;
			return this;
		}

		public ObjectWithAttributes clearParent()
		{
			m_parent = null;
			return this;
		}

		/// <summary>
		/// Removing the entry makes get fall back to ancestors for inherited ids or to the factory
		/// default otherwise; a missing map is left missing.
		/// </summary>
		public ObjectWithAttributes setPropertyToNull(short id)
		{
			if (m_properties == null)
			{
				return this;
			}
			m_properties.Remove(id);
			return this;
		}

		/// <summary>
		/// An existing Property is updated in place through setSpecified, so every object that
		/// shares that instance sees the new value. Otherwise the factory makes one, it is stored
		/// first and then given its specified value.
		/// </summary>
		public void setProperty(short id, string value)
		{
			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}

			if (m_properties.ContainsKey(id))
			{
				Property property_existing = m_properties.get(id);

				property_existing.setSpecified(m_rc, value);
			}
			else
			{
				Property p = m_rc.getFactory().make(id, value, (int) PrecisionLevels.NOT_FROM_SHORTHAND);

				addProperty(id, p);
				p.setSpecified(m_rc, value);
			}
		}

		/// <summary>
		/// Stores the given instance itself, so this object and the source of prop share it.
		/// </summary>
		public void setProperty(short id, Property prop)
		{
			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}
			m_properties[id] = prop;
		}

        /// <summary>
        /// Gets a colour property to hold the given colour: an existing property is reused, except
        /// that a BackgroundColorProperty resolving to a transparent colour is replaced with a
        /// fresh one so the shared transparent instance is left untouched. The colour is applied
        /// only when the property is a ColorInherit; any other type is stored without a colour.
        /// </summary>
        public void setAttribute(short id, FOColour color)
        {
            Property p = null;
            if (m_properties == null)
            {
                m_properties = new ExtendedMap<short, Property>();
            }


            if (m_properties.ContainsKey(id))
            {
                p = m_properties.get(id);
            }

            // p is non-null only when this object already had the id in its own map.
            if (p != null)
            {
                if (p is BackgroundColorProperty)
                {
                    FOColour c = p.getColor(this);

                    if (c != null)
                    {
                        if (c.getIsTransparent())
                        {
                            p = m_rc.getFactory().makeNew(id);
                            addProperty(id, p);

                        }
                    }
                }
            }

            // Reached when the id was absent; the factory's makeNew supplies an unset property
            // that then receives the colour below.
            if (p == null)
            {
                p = m_rc.getFactory().makeNew(id);
                addProperty(id, p);
            }

            if (p is ColorInherit)
            {
                ColorInherit p2 = (ColorInherit)p;
                p2.setColor(color);
            }
        }

		/// <summary>
		/// Copies inherited properties from ancestors up to and including the nearest flow or
		/// static content. Keys this object already had before the call are protected, so its own
		/// attributes win over anything inherited.
		/// </summary>
		public void appendInheritedAttributesUpToFlow()
		{
			ExtendedList<short> existing_keys = null;
			if (m_properties != null)
			{
				existing_keys = new ExtendedList<short>(m_properties.Keys);
			}
			// make an ordered list, 0 being root
			ExtendedList<object> parents_to_flow = new ExtendedList<object>();
			// The list is built nearest ancestor first and stops at the first
			// AbstractFlowOrStaticContent, which is included.
			for (ObjectWithAttributes p = getParent(); p != null; p = p.m_parent)
			{
				parents_to_flow.push_back(p);
				if (p is AbstractFlowOrStaticContent)
				{
					break;
				}
			}

			// go along from root, each time appending
			for (int i = parents_to_flow.size() - 1; i >= 0; i--)
			{
				// Applying from the farthest ancestor to the nearest lets nearer ancestors
				// overwrite farther ones; with font-size 10pt on the flow and 12pt on an inner
				// block, the 12pt instance is the one left in the map.
				internalAppendInheritedAttributes((ObjectWithAttributes) parents_to_flow.getAt(i), true, existing_keys);
			}
		}

		/// <summary>
		/// Copies every property of source onto this object, overwriting same ids and sharing
		/// instances; a null source or map, or the same map instance, leaves this object unchanged.
		/// </summary>
		public ObjectWithAttributes appendAttributesFrom(ObjectWithAttributes source)
		{
			if (source == null || source.m_properties == null)
			{
				return this;
			}
			// When both objects already share one map there is nothing to copy, and copying a map
			// onto itself would write into the dictionary being enumerated.
			if (m_properties == source.m_properties)
			{
				return this;
			}
			internalAppendAttributesFrom(source);
			return this;
		}

		/// <summary>
		/// Copies one id from source, sharing the instance, when the maps differ and source holds
		/// that id.
		/// </summary>
		public ObjectWithAttributes appendAttributeFrom(ObjectWithAttributes source, short id)
		{
			if (m_properties == source.m_properties)
			{
				return this;
			}
			internalAppendAttributeFrom(source, id);
			return this;
		}


		/// <summary>
		/// Unlike appendInheritedAttributesUpToFlow this passes no protected keys, so transferable
		/// properties of source overwrite this object's own values for the same ids.
		/// </summary>
		public void appendInheritedAttributes(ObjectWithAttributes source)
		{
			internalAppendInheritedAttributes(source, false, null);
		}

		/// <summary>
		/// Copies only the format property from the rendering context's current page sequence,
		/// sharing the instance; without a current page sequence nothing changes.
		/// </summary>
		public void appendPageSequenceAttributes(RenderingContext rc)
		{
			FOPageSequence page_sequence_of_calling_element = rc.getCurrentPageSequence();
			if (page_sequence_of_calling_element != null)
			{
				if (m_properties == null)
				{
					m_properties = new ExtendedMap<short, Property>();
				}
				m_properties[Ids.FORMAT] = page_sequence_of_calling_element.get(Ids.FORMAT);
			}
		}

		/// <summary>
		/// Overwrites this object's entries with every entry of source, sharing the Property
		/// instances rather than copying them.
		/// </summary>
		public void internalAppendAttributesFrom(ObjectWithAttributes source)
		{
			if (source == null || source.m_properties == null)
			{
				return;
			}

			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}

			foreach (KeyValuePair<short, Property> descriptor in source.m_properties)
			{
				m_properties[descriptor.Key] = descriptor.Value;
			}
		}

		/// <summary>
		/// Copies a single id only when source holds it in its own map; inherited or default values
		/// of source are not considered.
		/// </summary>
		public void internalAppendAttributeFrom(ObjectWithAttributes source, short id)
		{
			if (source == null || source.m_properties == null)
			{
				return;
			}

			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}

			if (source.GetHasProperty(id))
			{
				m_properties[id] = source.m_properties[id];
			}
		}

		/// <summary>
		/// Decides per property whether source passes it on. Every property passes from FOWrapper
		/// to FOInline and from FOInline to InlineMarker; otherwise inherited ids and three listed
		/// ids pass, as do destinations, and letter-spacing and baseline-shift pass only to
		/// inline-level nodes. An id in existing_keys is never overwritten.
		/// </summary>
		private void internalAppendInheritedAttributes(ObjectWithAttributes source, bool copyingFromNestedElements, ExtendedList<short> existing_keys)
		{
			if (source == null || source.m_properties == null)
			{
				return;
			}

			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}

			foreach (Property property in source.m_properties.Values)
			{
				short id = property.getId();
				bool transfer_this_property = false;

				// The wrapper and inline cases come first because they pass every property,
				// including ones that are not inherited by id.
				if ((source is FOWrapper) && (this is FOInline))
				{
					transfer_this_property = true;
				}
				else if ((source is FOInline) && (this is InlineMarker))
				{
					transfer_this_property = true;
				}
				else if (Ids.inherited[id] || PropertyIDs.INTERNAL_INHERITED_FROM_INLINE_TO_ANY == id || PropertyIDs.INLINE_END_EDGE == id)
				{
					transfer_this_property = true;
				}
				else if (PropertyIDs.INTERNAL_DESTINATION == id || PropertyIDs.EXTERNAL_DESTINATION == id)
				{
					transfer_this_property = true;
				}
				else if ((PropertyIDs.LETTER_SPACING == id || Ids.BASELINE_SHIFT == id) && (this is InlineLevelNode))
				{
					transfer_this_property = true;
				}

				// existing_keys is a snapshot taken before any copying, so a key added by an
				// earlier source in the same pass can still be overwritten by a later, nearer
				// source.
				if (transfer_this_property)
				{
					if (existing_keys != null)
					{
						if (existing_keys.contains(id))
						{
							transfer_this_property = false;
						}
					}

					if (transfer_this_property)
					{
						m_properties[id] = source.m_properties[id];
					}
				}
			}
		}

		/// <summary>
		/// Maps an attribute name to its property id and creates the property; xml:space is routed
		/// to white-space-treatment, and any other unknown name only produces a warning.
		/// </summary>
		private void createProperty(String name, String value, int precision)
		{
			if (Ids.nameToId.ContainsKey(name))
			{
				short id = Ids.nameToId[name];
				createProperty(id, value, precision);
			}
			else 
			{
				if ("xml:space".Equals(name))
				{
					short xmlId = PropertyIDs.WHITE_SPACE_TREATMENT;
					createProperty(xmlId, value, precision);
				}
				else
				{
					badAttributeWarning(name);
				}
			}
		}

		/// <summary>
		/// Hands a shorthand attribute to the factory's expander, which may create several
		/// properties on this object; nothing happens without a rendering context, and unknown
		/// names are reported.
		/// </summary>
		public void createPropertiesFromExpander(String name, String value)
		{
			if (Ids.nameToId.ContainsKey(name))
			{
				short id = Ids.nameToId[name];
				if (m_rc != null)
				{
					m_rc.getFactory().createPropertiesUsingExpander(m_rc, this, id, value);
				}
			}
			else 
			{
				badAttributeWarning(name);
			}
		}

		/// <summary>
		/// Reports an unknown attribute unless the name is null or starts with xmlns, the object is
		/// a DocumentBase, there is no context, or the settings suppress the error; when reported,
		/// AttributeSuggester is also called.
		/// </summary>
		private void badAttributeWarning(String name)
		{
			if (name == null)
			{
				return;
			}
			if (name.StartsWith("xmlns"))
			{
				return;
			}
			if (this is DocumentBase)
			{
				// namespaces and other attributes may have been here
				return;
			}

			if (m_rc != null)
			{
				if (!m_rc.Settings.SuppressUnknownAttributeError)
				{
					Logger.getLogger().info(getXMLLocation() + " attribute '" + name +
						"' is unknown");
					AttributeSuggester.suggest(name);
				}
			}
		}

		/**
		 * Used when the FO (or extension function on the FO) has specified an attribute containing
		 * scoped names.
		 *
		 * @param name
		 * @param value
		 */
		public void createCompoundProperty(String name, String value)
		{
			// Sets one component of a compound property from a name like
			// block-progression-dimension.minimum, split on the dot into shorthand and component.
			// The container property is created if missing, the component is looked up inside it,
			// given the value, and then min, opt and max are re-sorted by
			// postSetSortingOfMinOptMax.
			String[] split_name = RegexWrapper.Split(name,"\\.");
			if (split_name == null || split_name.Length != 2)
			{
				Logger.getLogger().warning("Cannot set compound property '" + name + "'");
				return;
			}
			String shorthand = split_name[0];
			String attribute = split_name[1];

			if (!Ids.nameToId.ContainsKey(shorthand))
			{
				badAttributeWarning(name);
				return;
			}

			// Names with no dot or more than one dot were rejected above, so both halves exist
			// here.
			short shorthandId = IntHelper.shortFromObject(Ids.nameToId[shorthand]);
			Property p = null;

			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}
			// The container is created before the component name is checked, so an unknown
			// component still leaves an unset container on the object.
			if (m_properties.ContainsKey(shorthandId))
			{
				p = m_properties.get(shorthandId);
			}
			else 
			{
				p = m_rc.getFactory().makeNew(shorthandId);
				m_properties[shorthandId] = p;
			}

			if (!Ids.nameToId.ContainsKey(attribute))
			{
				badAttributeWarning(name);
			}
			else
			{
				short attributeId = IntHelper.shortFromObject(Ids.nameToId[attribute]);
				// A component that the container does not expose returns null and is silently
				// skipped.
				Property target = p.get(attributeId);
				if (target != null)
				{
					target.setSpecified(m_rc, value);
					p.postSetSortingOfMinOptMax(m_rc, target);
				}
			}
		}

		/// <summary>
		/// A null from the factory, for instance for a value it cannot build, leaves the map
		/// unchanged.
		/// </summary>
		private void createProperty(short id, String value, int precision)
		{
			if (m_rc == null)
			{
				return;
			}
			Property p = m_rc.getFactory().make(id, value, precision);
			if (p == null)
			{
				return;
			}

			addProperty(id, p);
		}

		/// <summary>
		/// Drops whitespace at the start of the value and turns each later space, newline or
		/// carriage return into one space without collapsing runs; any other character CharHelper
		/// counts as whitespace is dropped. Tracing " 1 \r2": the leading space is skipped, then
		/// "1", a space, a space for the carriage return and "2" give "1  2".
		/// </summary>
		private String removeWhitespaceFromAttributeValue(String svalue)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < svalue.Length; i++)
			{
				if (CharHelper.IsWhiteSpace(svalue[i]))
				{
					if (b.Length == 0)
					{
						// avoid leading spaces
					}
					else
					{
						if (svalue[i] == ' ' || svalue[i] == '\n' || svalue[i] == '\r')
						{
							b.Append(" ");
						}

					}
				}
				else 
				{
					b.Append(svalue[i]);
				}
			}
			return b.ToString();
		}

		/**
		 * In some cases it is useful to use spaces as part of character data, eg with statuses.
		 * However where it is used as a parameter such as color and rgb() no space is preferable
		 * _within_ the parentheses. e.g.
    
			border-attribute="rgb(255, 255, 255)"
    
		 *      transforms to 'rgb(255,255,255)
    
		 * @param value
		 */
		private String removeSpaces(String value)
		{
			if (StringHelper.empty(value))
			{
				return value;
			}
			if (value.IndexOf("rgb-") < 0)
			{
				return value;
			}
    
			// parenthesis_nesting counts the open brackets; at 0 characters are copied as they
			// are, and above 0 spaces are skipped and brackets adjust the count.
			StringBuilder b = new StringBuilder();
    
			int parenthesis_nesting = 0;
			for (int i = 0; i < value.Length; i++)
			{
				char ch = value[i];
				if (parenthesis_nesting == 0)
				{
					if (ch == '(')
					{
						parenthesis_nesting++;
					}
					b.Append(ch);
				}
				else
				{
					if (ch == ' ')
					{
						continue;
					}
					else if (ch == '(')
					{
						parenthesis_nesting++;
					}
					else if (ch == ')')
					{
						parenthesis_nesting--;
					}
					b.Append(ch);
				}
			}

			return b.ToString();
		}

		/// <summary>
		/// Converts the raw XML attributes into properties in fixed stages: bidi detection,
		/// stripping borders and backgrounds, height and width rewriting, dropping breaks in table
		/// headers and footers, then two passes that create shorthand and then plain properties.
		/// The incoming map is modified in place, so the caller's map loses the rewritten keys.
		/// </summary>
		public ObjectWithAttributes createProperties(XMLContext context, ExtendedMap<string, string> incoming_attributes)
		{
			// An empty map has nothing to convert; the same check repeats after each stage that
			// removes keys.
			if (ExtendedMap<string, string>.empty(incoming_attributes))
			{
				return this;
			}

			// work out if unicode bidi processing is required
			if (m_rc != null)
			{
				// Bidi processing is switched on for the whole rendering context once any element
				// carries direction or writing-mode, unless it is disabled in the settings or
				// already on.
				if (!m_rc.Settings.DisableBIDI)
				{
					if (!m_rc.getBidiProcessingOrShapingRequired())
					{
						if (incoming_attributes.ContainsKey(Ids.names[(int) PropertyIDs.DIRECTION]))
						{
							m_rc.setBidiProcessingOrShapingRequired(true);
						}
						// we could look for "writing-mode"
						//  isn't strictly necessary, as if we have a full-blown
						//  block-progression-direction we would also have a direction
						// it's more of a 'belt&braces' thing
						else if (incoming_attributes.ContainsKey(Ids.names[(int) PropertyIDs.WRITING_MODE]))
						{
							m_rc.setBidiProcessingOrShapingRequired(true);
						}
					}	
				}
			}

			bool height_present = false;
			bool min = false;
			bool max = false;

			// objects generating no areas of their own take no borders or backgrounds
			if (!getGeneratesAnyAreasOtherThanChildren())
			{
				// Names are collected first and removed afterwards because removing keys while
				// enumerating the same map would fail; the strip applies when
				// getGeneratesAnyAreasOtherThanChildren returns false.
				ExtendedList<object> names_to_remove = new ExtendedList<object>();
				foreach (KeyValuePair<string, string> descriptor in incoming_attributes)
				{
					String name = descriptor.Key;
					if (name.StartsWith("border"))
					{
						names_to_remove.push_back(name);
					}
					else if (name.StartsWith("background"))
					{
						names_to_remove.push_back(name);
					}
				}
				foreach (string name in names_to_remove)
				{
					incoming_attributes.remove(name);
				}
			}

			if (ExtendedMap<string, string>.empty(incoming_attributes))
			{
				return this;
			}

			// transform 'height' to the appropriate compound attribute-pair
			if (incoming_attributes.ContainsKey("height"))
			{
				// height becomes equal minimum, optimum and maximum of
				// block-progression-dimension, so height="20pt" fixes all three at 20pt.
				String theHeight = incoming_attributes.get("height");
				theHeight = removeWhitespaceFromAttributeValue(theHeight);
				// needs to happen for both to mean anything, according to $7.13.2 conditions 1-4
				createCompoundProperty("block-progression-dimension.minimum", theHeight);
				createCompoundProperty("block-progression-dimension.optimum", theHeight);
				createCompoundProperty("block-progression-dimension.maximum", theHeight);
				// Removing the key stops the later passes from creating a separate height
				// property.
				incoming_attributes.remove("height");
				height_present = true;
			}

			// transform 'max-height' to the appropriate value of maximum 
            // transform 'min-height' to the appropriate value of minmimum
            min = incoming_attributes.ContainsKey("min-height");
            // min-height and max-height only refine block-progression-dimension; without height
            // all three components first become auto so the unset ones stay open.
            max = incoming_attributes.ContainsKey("max-height");
            if (min || max)
            {
                if (!height_present)
                {
                    // otherwise set an initial default of auto
                    createCompoundProperty("block-progression-dimension.minimum", "auto");
                    createCompoundProperty("block-progression-dimension.optimum", "auto");
                    createCompoundProperty("block-progression-dimension.maximum", "auto");
                }

                if (min)
                {
                    String theHeight = incoming_attributes.get("min-height");
                    theHeight = removeWhitespaceFromAttributeValue(theHeight);
                    createCompoundProperty("block-progression-dimension.minimum", theHeight);
                    incoming_attributes.remove("min-height");
                }
                if (max)
                {
                    String theHeight = incoming_attributes.get("max-height");
                    theHeight = removeWhitespaceFromAttributeValue(theHeight);
                    // A max-height of none is consumed without setting anything, leaving the
                    // maximum at auto or at the height value.
                    if ("none".Equals(theHeight))
                    {
                        // we have decided to throw away 'none'
                        // rather than converting to skanky IPD
                    }
                    else
                    {
                        createCompoundProperty("block-progression-dimension.maximum", theHeight);
                    }
                    incoming_attributes.remove("max-height");
                }
            }

            // transform 'width' to the appropriate compound attribute-pair
            if (incoming_attributes.ContainsKey("width"))
            {
                // FOBlock drops width entirely: the key is removed below without setting
                // inline-progression-dimension.
                bool width_should_pass_to_block = true;
                if (this is FOBlock)
                {
                    width_should_pass_to_block = false;
                }
                if (width_should_pass_to_block)
                {
                    String theHeight = incoming_attributes.get("width");
                    theHeight = removeWhitespaceFromAttributeValue(theHeight);
                    // needs to happen for both to mean anything, according to $7.13.2 conditions 1-4
                    createCompoundProperty("inline-progression-dimension.minimum", theHeight);
                    createCompoundProperty("inline-progression-dimension.optimum", theHeight);
                    createCompoundProperty("inline-progression-dimension.maximum", theHeight);
                }
                incoming_attributes.remove("width");
            }
            else
            {
                // transform 'max-width' to the appropriate value of maximum 
                // transform 'min-width' to the appropriate value of minmimum
                bool min2 = incoming_attributes.ContainsKey("min-width");
                // min-width and max-width are read only when width is absent, and each time the
                // three inline-progression-dimension components are first reset to auto.
                bool max2 = incoming_attributes.ContainsKey("max-width");
                if (min2 || max2)
                {
                    // otherwise set an initial default of auto
                    createCompoundProperty("inline-progression-dimension.minimum", "auto");
                    createCompoundProperty("inline-progression-dimension.optimum", "auto");
                    createCompoundProperty("inline-progression-dimension.maximum", "auto");

                    if (min2)
                    {
                        String theHeight = incoming_attributes.get("min-width");
                        theHeight = removeWhitespaceFromAttributeValue(theHeight);
                        createCompoundProperty("inline-progression-dimension.minimum", theHeight);
                        incoming_attributes.remove("min-width");
                    }
                    if (max2)
                    {
                        String theHeight = incoming_attributes.get("max-width");
                        theHeight = removeWhitespaceFromAttributeValue(theHeight);
                        // As with max-height, none is consumed without setting a maximum.
                        if ("none".Equals(theHeight))
                        {
                            // we have decided to throw away 'none'
                            // rather than converting to skanky IPD
                        }
                        else
                        {
                            createCompoundProperty("inline-progression-dimension.maximum", theHeight);
                        }
                        incoming_attributes.remove("max-width");
                    }
                }
            }

			if (ExtendedMap<string, string>.empty(incoming_attributes))
			{
				return this;
			}

            if (incoming_attributes.ContainsKey("break-after") || incoming_attributes.ContainsKey("break-before"))
            {
                // Breaks declared inside a table header or footer are discarded before properties
                // are built.
                if (context.getContainingTableHeaderOrFooter() != null)
                {
                    incoming_attributes.remove("break-after");
                    incoming_attributes.remove("break-before");
                }
            }

	
			if (ExtendedMap<string, string>.empty(incoming_attributes))
			{
				return this;
			}
			// values is indexed by the position of each attribute in the enumeration; a slot stays
			// null for attributes handled in the first pass or skipped, and the second loop relies
			// on the map enumerating in the same order with no keys changed in between.
			String[] values = new String[incoming_attributes.Count];
			
			
			int i = 0;
			foreach (KeyValuePair<string, string> descriptor in incoming_attributes)
			{
				String name = descriptor.Key;
				String value = descriptor.Value;
    
				if (!StringHelper.empty(value))
				{
					// The value of the character attribute is not trimmed, because a space can
					// itself be the character.
					if (!"character".Equals(name))
					{
						value = value.Trim();
						value = removeSpaces(value);
					}
					// string may still be empty after spaces have been removed
					if (!(StringHelper.empty(value)))
					{
						// Any value that still begins or ends with whitespace after trimming is
						// normalised by removeWhitespaceFromAttributeValue, unless its name is
						// listed as one that must keep its spaces.
						if (CharHelper.IsWhiteSpace(value[0]) || CharHelper.IsWhiteSpace(value[value.Length - 1]))
						{
							if (!PropertyConstants._propertiesWhichShouldNotBeTrimmed.ContainsKey(name))
							{
								value = removeWhitespaceFromAttributeValue(value);
							}
						}
					}
    
					// getAttributeApplies drops break-before and break-after on table cells and
					// table bodies.
					if (getAttributeApplies(name))
					{
						// Shorthands go to the expander straight away, and shorthands with
						// compound parts are created with a precision level, so both are in place
						// before the plain attributes are created in the second loop.
						if (PropertyConstants._shortHandPropertyList.ContainsKey(name))
						{
							createPropertiesFromExpander(name, value);
						}
						else if (PropertyConstants._shortHandAndCompoundPropertyList.ContainsKey(name))
						{
							// do not create shorthands including compound properties yet.
							// we need all the base objects to deal with this, so defer it till later.
							createProperty(name, value, getPrecisionLevel(name));
						}
						else
						{
							// Plain and dotted attributes are deferred to the second loop.
							values[i] = value;
						}
					}
				}
				i++;
			}
			
			i = 0;
			foreach (KeyValuePair<string, string> descriptor in incoming_attributes)
			{
				if (values[i] != null)
				{
					String name = descriptor.Key;
					// A dotted name such as space-before.optimum is a component of a compound
					// property; anything else becomes a whole property that overwrites an entry
					// the first loop made for the same id.
					if (name.IndexOf(".") > -1)
					{
						createCompoundProperty(name, values[i]);
					}
					else
					{
						createProperty(name, values[i], (int) PrecisionLevels.NOT_FROM_SHORTHAND);
					}
				}
				i++;
			}
			
			// XEP and RenderX both maintain 
            // e.g. border-before-conditionality="retain" border-before-width="0.4pt"
            // but Antennahouse removes the border-before-width, and then the retain:
			resetCompoundAttribute(incoming_attributes, "border-before-width", PropertyIDs.BORDER_BEFORE_WIDTH, PropertyIDs.BORDER_BEFORE_WIDTH_LENGTH_CONDITIONAL);
			// For each border side, a conditionality given without the matching width makes the
			// width property be set again from the resolved width, so the conditionality attribute
			// does not stand alone.
			resetCompoundAttribute(incoming_attributes, "border-after-width", PropertyIDs.BORDER_AFTER_WIDTH, PropertyIDs.BORDER_AFTER_WIDTH_LENGTH_CONDITIONAL);
			resetCompoundAttribute(incoming_attributes, "border-start-width", PropertyIDs.BORDER_START_WIDTH, PropertyIDs.BORDER_START_WIDTH_LENGTH_CONDITIONAL);
			resetCompoundAttribute(incoming_attributes, "border-end-width", PropertyIDs.BORDER_END_WIDTH, PropertyIDs.BORDER_END_WIDTH_LENGTH_CONDITIONAL);
			return this;
		}

		/**
		 * Decide if a partially-specified property gets returned to a default value to be consistent
		 * with other processors.
		 *
		 * This is required where the 'partial property' question is raised where other implementations
		 * still reflect the default value.
		 *
		 * who:   eg Antennahouse and RenderX
		 * what:  strip an unspecified attribute if its controlling attribute is not specified:  eg
		 *   conditionality is specified, but the width is not
		 *
		 * @param sourceAttributes
		 * @param base_name
		 */
		private void resetCompoundAttribute(ExtendedMap<string, string> sourceAttributes, string base_name, short base_id, short controlling_id)
		{
			// Acts only when base_name.conditionality was supplied and base_name itself was not;
			// the base id is then set from the specified text of the property that get resolves
			// for controlling_id, which can be an inherited or default value.
			String conditionality_name = base_name + ".conditionality";
			if (sourceAttributes.ContainsKey(conditionality_name))
			{
				if (!sourceAttributes.ContainsKey(base_name))
				{
					setProperty(base_id, get(controlling_id).getSpecifiedWithUnits());
				}
			}
		}

		/// <summary>
		/// A null property is ignored; otherwise the entry for id is replaced, which leaves other
		/// objects holding the old instance untouched.
		/// </summary>
		public void addProperty(short id, Property property)
		{
			if (property == null)
			{
				return;
			}

			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}
			m_properties[id] = property;
		}

		/// <summary>
		/// Returns the resolved value as text, or an empty string when no property and no default
		/// resolve.
		/// </summary>
		public string getSpecified(short id)
		{
			Property p = get(id);
			if (p != null)
			{
				return p.getString(this);
			}

			return "";
		}

		/**
		 * This function gets a properly, throughout the
		 * calls of a complex object hierarchical tree and looks in each
		 * related "style" object
		 * for the attribute that's been asked for.
		 * When it's found,it returns
		 * that attribute to the Response function.
		 */
		public Property get(short id)
		{
			// Ids that are not writing-mode relative are looked up directly with no relative id.
			if (!Ids.relative[id])
			{
				return get(id, -1);
			}

			// Only lr-tb and rl-tb are mapped; any other writing mode logs a message and the id is
			// looked up as it is.
			String wm = get(PropertyIDs.WRITING_MODE).getString(this);
			if (!("lr-tb".Equals(wm)) && !("rl-tb".Equals(wm)))
			{
				Logger.getLogger().info("Only the lr-tb and rl-tb writing modes are supported");
				return get(id, -1);
			}
			// The relative id is passed along so a level that holds only the relative form, or an
			// absolute form that came from a shorthand, can still supply the value.
			short absoluteId = RelativeAttributeTranslator.findAbsoluteId(wm, id);
			return get(absoluteId, id);
		}


		/// <summary>
		/// Resolves absoluteId by climbing from this object towards the root, with relativeId used
		/// as an alternative key at each level, or -1 for none. font-size takes its own cached path
		/// first; other ids stop where they are found, climb while inherited or marked inherit, and
		/// fall back to the factory default.
		/// </summary>
		private Property get(short absoluteId, short relativeId)
		{
			// font-size is resolved once per object and cached as the internal font size, so later
			// lookups skip the expensive calculation.
			if (absoluteId == PropertyIDs.FONT_SIZE)
			{
				if (GetHasProperty(PropertyIDs.INTERNAL_FONT_SIZE))
				{
					return m_properties.get(PropertyIDs.INTERNAL_FONT_SIZE);
				}

				// A font-size on this object is evaluated to points and stored as text such as
				// "10pt"; the internal entry then answers later requests.
				if (this.GetHasProperty(PropertyIDs.FONT_SIZE))
				{
					// only evaluate a font-size calculation ONCE, by storing it where the 'expensive' nasty is done
					FontSizeProperty fontSizeProperty = (FontSizeProperty)m_properties.get(PropertyIDs.FONT_SIZE);
					float pts = fontSizeProperty.getPts(this);
					String value = Convert.ToString(pts, ByteHelper.NZFormat) + "pt";
					this.setProperty(PropertyIDs.INTERNAL_FONT_SIZE, value);
					return m_properties.get(PropertyIDs.INTERNAL_FONT_SIZE);
				}

				// A root without any font-size is given 12pt.
				if (m_parent == null)
				{
					// I think this elements parents are <bookmark-tree> <bookmark> <title> where there is no font size
					// sadly we end up here.

					String value = Convert.ToString(12, ByteHelper.NZFormat) + "pt";
					this.setProperty(PropertyIDs.INTERNAL_FONT_SIZE, value);

					return m_properties.get(PropertyIDs.INTERNAL_FONT_SIZE);
				}

				// The parent is asked with relativeId also set to font-size, so each ancestor in
				// turn fills its own cache; the returned instance is then stored here as well.
				Property parent_value_on_any_ancestor = m_parent.get(PropertyIDs.FONT_SIZE, PropertyIDs.FONT_SIZE);
				if (parent_value_on_any_ancestor != null)
				{
					// at least remember what we evaluated
					this.setProperty(PropertyIDs.INTERNAL_FONT_SIZE, parent_value_on_any_ancestor);
					return parent_value_on_any_ancestor;
				}
			}



			// can't do a check for null  properties here, as this is a simple recursive call
			ObjectWithAttributes current = this;

			// requires_inheritance_down_tree lets the climb continue past levels that lack the id;
			// specifies_inheritance_keyword only decides whether an inherit value earns a warning.
			bool requires_inheritance_down_tree = Ids.inherited[(short)absoluteId];
			bool specifies_inheritance_keyword = Ids.allowsInherit[(short)absoluteId];
			Property prop = null;
			// prop is not reset between levels, so an inherit value found lower keeps the climb
			// going through levels that lack the id until a level supplies a value that is not
			// inherit or the root is passed.
			for (; current != null; current = current.m_parent)
			{
				if (current.m_properties != null)
				{
					if (current.m_properties.ContainsKey(absoluteId))
					{
						prop = current.m_properties.get(absoluteId);
					}

					// An absolute value that came from a shorthand yields to an explicit relative
					// value at the same level, so border-start-width beats a border shorthand's
					// border-left on one element.
					if (prop != null && relativeId != -1 && prop.createdByShorthand())
					{
						if (current.m_properties.ContainsKey(relativeId))
						{
							prop = current.m_properties.get(relativeId);
						}
					}


					if (prop == null && relativeId != -1)
					{
						if (current.m_properties.ContainsKey(relativeId))
                        {
							prop = current.m_properties.get(relativeId);
						}
					}
				}



				if (prop == null)
				{
					// A non-inherited id missing here ends the search at this object and takes the
					// default, even if an ancestor specifies it.
					if (requires_inheritance_down_tree)
					{
						continue;
					}

					// letter-spacing on character data keeps climbing although it is not treated
					// as inherited by id.
					if (absoluteId == PropertyIDs.LETTER_SPACING && this is PCDATA)
					{
						continue;
					}

					break;
				}
				
				// An inherit value defers to the parent, with a warning first when the property
				// does not allow inherit.
				if (prop.getIsInherit())
				{
					if (specifies_inheritance_keyword)
					{
						continue;
					}

					Logger.getLogger().warning("attribute '" + prop.getName() + "' cannot be 'inherit'");
					continue;
				}
				break;
			}

			// When nothing resolved, the default for a real relative id wins over the absolute
			// one; 0 and -1 both mean no relative id.
			if (prop == null)
			{
				int id = absoluteId;
				if (relativeId != 0 && relativeId != -1)
				{
					id = relativeId;
				}
				prop = m_rc.getFactory().getDefault(id);
			}

			if (prop == null)
			{
				Logger.getLogger().severe("Request for attribute '" + Ids.names[(short)absoluteId] +
					"' returned null");
			}

			return prop;

		}




		/**
		 * Does nothing at this level, see each object.
		 * @param rc  needed because of half-baked adaptive-fit algorithm we have
		 * @return
		 */
		public virtual void recalcOwnBPDAfterLockCheck(RenderingContext rc)
		{

		}


	    /**
	     * Recalc the LEU height based on the need to fit on the page.
	     */
	    public int recalculateOwnBlockProgressionDimension(RenderingContext rc)
	    {
	        // A locked block-progression dimension keeps its value; postBPDCalculation runs in
	        // both cases before the current dimension is returned.
	        if (!_bpd_locked)
	        {
                recalcOwnBPDAfterLockCheck(rc);
	        }
            postBPDCalculation();
	        return allocation_block_progression_dimension;
	    }

		public virtual void postBPDCalculation()
		{
		
		}



		/// <summary>
		/// MemberwiseClone copies every field, so parent, markers, float list, prevailing inlines,
		/// caches and trait flags are shared or copied as they are.
		/// </summary>
		public virtual object Clone()
		{
			ObjectWithAttributes a = (ObjectWithAttributes) MemberwiseClone();

			// The property map is shared, not copied, so any change to the map or to a Property
			// instance shows on both objects.
			a.m_properties = m_properties;// don't clone the properties, perhaps they are better shared?

            // The clone gets a new object number from the context, so the two do not share an
            // identity number.
            a.allocateNewObjectNumber(m_rc);

			// The borders are cloned through Borders.Clone so setBorder calls on the copy do not
			// alter the original's head node.
			if (_myborders != null)
			{
				a._myborders = (Borders)_myborders.Clone();
			}

			return a;
		}
		
		/// <summary>
		/// Copies geometry, spacing, padding, colours and the bpd lock from other; offsets can be
		/// zeroed, and rotation and origin are either copied or reset to zero. A null other leaves
		/// this object unchanged.
		/// </summary>
		public ObjectWithAttributes setAreaFieldsAndColorsFrom(
			ObjectWithAttributes other,
			bool set_offsets_to_zero,
			bool set_rotation_and_origin)
		{
			if (other != null)
			{
				if (set_offsets_to_zero)
				{
                    allocation_offset_top_edge = 0;
					allocation_offset_left_edge = 0;
					content_offset_top_edge = 0;
					content_offset_left_edge = 0;
				}
				else
				{
                    allocation_offset_top_edge = other.allocation_offset_top_edge;
					allocation_offset_left_edge = other.allocation_offset_left_edge;
					content_offset_top_edge = other.content_offset_top_edge;
					content_offset_left_edge = other.content_offset_left_edge;
				}

				allocation_block_progression_dimension  = other.allocation_block_progression_dimension;
				allocation_ipd = other.allocation_ipd;
				content_block_progression_dimension = other.content_block_progression_dimension;
				content_ipd = other.content_ipd;

				if (set_rotation_and_origin)
				{
					content_origin_offset_x = other.content_origin_offset_x;
					content_origin_offset_y = other.content_origin_offset_y;
					content_rotation_ccw_degrees = other.content_rotation_ccw_degrees;
				}
				else
				{
					content_origin_offset_x = 0;
					content_origin_offset_y = 0;
					content_rotation_ccw_degrees = 0;
				}

				// transform_basis is copied in both branches, independently of the two flags.
				transform_basis = other.transform_basis;// we don't want this to disappear in fo:inline-container

				setBPDLocked(other.getBPDLocked());
		
				space_after = other.space_after;
				space_before = other.space_before;
				start_encroachment = other.start_encroachment;
				end_encroachment = other.end_encroachment;
				z_index = other.z_index;

				padding_top = other.padding_top;
				padding_bottom = other.padding_bottom;
				padding_left = other.padding_left;
				padding_right = other.padding_right;

				foreground_color = other.foreground_color;
				background_color = other.background_color;
				_change_bar_prevailing_generation = other._change_bar_prevailing_generation;
			}
			return this;
		}

		/// <summary>
		/// The trailing part of a split sits at the split line, so it has no before padding; with
		/// padding_top 5000 the head part returns 5000 and the tail part 0.
		/// </summary>
		public int getPaddingBefore()
		{
			if (getHasBeenSplit())
			{
				if (getIsTrailingPart())
				{
					return 0;
				}
			}
			return padding_top;
		}

		/// <summary>
		/// The leading part of a split ends at the split line, so its after padding is 0.
		/// </summary>
		public int getPaddingAfter()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					return 0;
				}
			}
			return padding_bottom;
		}

		/// <summary>
		/// Must be called after padding, borders or parent change, because the indent getters
		/// otherwise keep returning their cached values; the caches of descendants are not cleared
		/// here.
		/// </summary>
		public void invalidateIndentCaches()
		{
            _cached_before_indent_is_set = false;
            _cached_after_indent_is_set = false;
		}

		/// <summary>
		/// Climbs only for inherited ids; a non-inherited id is reported only when this object
		/// holds it in its own map.
		/// </summary>
		public bool getPropertyExistsOnThisOrOnSomeParent(short id)
		{
			if (m_properties != null && m_properties.ContainsKey(id))
			{
				// this catches FOS and FOS#INSTANCE objects
				// it will also give false positives for inherited attributes, not true properties
				// but they can inherit false from themselves anyway.
				return true;
			}

			if (!Ids.inherited[id])
			{
				// this attribute is not inherited
				return false;
			}

			if (m_parent == null)
			{
				return false;
			}

			return m_parent.getPropertyExistsOnThisOrOnSomeParent(id);
		}


		public bool getPropertyExistsOnThis(short id)
		{
			if (m_properties != null && m_properties.ContainsKey(id))
			{
				// this catches FOS and FOS#INSTANCE objects
				// it will also give false positives for inherited attributes, not true properties
				// but they can inherit false from themselves anyway.
				return true;
			}

			return false;
		}

		/// <summary>
		/// Computes the after indent and caches it. formula_result is minus the parent's indent,
		/// padding and border; a reference area then gets minus the parent's indent, and any other
		/// object gets that value plus the parent's indent again. With a parent indent of 3000,
		/// padding 2000 and border 1000, formula_result is -6000, a reference area returns -3000
		/// and anything else returns 0.
		/// </summary>
		public int getIndentAfter()
		{
			if (_cached_after_indent_is_set)
			{
				// already calculated
				return _cached_after_indent;
			}

			// the padding is margin/padding 'inside' the border
			int padding_after = getPaddingAfter();
			// Regions ignore their own padding here unless the settings allow padding on regions.
			if (!m_rc.Settings.AllowPaddingOnRegions && this is FORegion)
			{
				padding_after = 0;
			}
			int border_after = getBorderAfterWidth();
			int result = 0;       // simple objects inherit 
			int formula_result = 0;
			// a simple block inherits its block progression vertically according to the rules above.
			if (m_parent != null)
			{
				// The parent's value comes from its cache after the first call, so the two parent
				// calls in this method return the same number.
				formula_result -= m_parent.getIndentAfter();
			}
			formula_result -= padding_after;
			formula_result -= border_after;

			if (this is AReferenceArea)
			{
				result = formula_result + padding_after + border_after;
			}
			else
			{
				int my_ancestor_indent = 0;
				// since we ARE the region (!) this routine caches 0 for our indent since all browsers inherit 0
				// necessary when deciding whether tablebody gets expanded, for example
				if (m_parent != null)
				{
					my_ancestor_indent = m_parent.getIndentAfter();
				}
				result = my_ancestor_indent + formula_result + padding_after + border_after;
			}
			_cached_after_indent = result;
			_cached_after_indent_is_set = true;
			return result;
		}

        /// <summary>
        /// the value to pass to region-reference to set up the start position - for inline objects   eg inline-box
        /// </summary>
        private int getInheritedIndentBefore()
        {
            // A reference area passes 0 on to its contents; other objects pass their cached before
            // indent.
            if (this is AReferenceArea)
            {
                return 0;
            }

            return getIndentBefore();
        }

        private int getInheritedIndentAfter()
        {
            if (this is AReferenceArea)
            {
                return 0;
            }

            return getIndentAfter();
        }

		/// <summary>
		/// padding_left already holds the end padding when calcTraits ran in rl-tb, so this returns
		/// the start side of the writing mode.
		/// </summary>
		public int getPaddingStart()
		{
			return padding_left;
		}

		public int getPaddingEnd()
		{
			return padding_right;
		}

		public int getBorderAndPaddingStart()
		{
			return getBorderStartWidth() + getPaddingStart();
		}

		public int getBorderAndPaddingAfter()
		{
			return getBorderAfterWidth() + getPaddingAfter();
		}

		public int getBorderAndPaddingEnd()
		{		
			return getBorderWidthEnd() + getPaddingEnd();
		}

		/// <summary>
		/// Equal to getTotalBordersAndPaddingInlineDirection: start border and padding plus end
		/// border and padding.
		/// </summary>
		public int getBorderAndPaddingInline()
		{
			int result = getBorderAndPaddingStart();
			result += getBorderWidthEnd();
			result += getPaddingEnd();

			return result;		
		}

		/// <summary>
		/// Both halves follow the split rules, so a tail part counts no before padding and a head
		/// part counts no after padding or unretained after border.
		/// </summary>
		public int getBorderAndPaddingBlock()
		{
            return getBorderAndPaddingBefore() + getBorderAndPaddingAfter();
		}

		public int getTotalBordersAndPaddingInlineDirection()
		{
			return getBorderAndPaddingStart() + getBorderAndPaddingEnd();
		}
	
		/// <summary>
		/// Returns the resolved margin-left in the units getMps produces, from this object, an
		/// ancestor or the default.
		/// </summary>
		public int amountOfLeftMargin()
	    {
			return get(PropertyIDs.MARGIN_LEFT_LENGTH_PERCENTAGE).getMps(this);
	    }

		public int amountOfHorizontalMargin()
		{
			Property p = get(PropertyIDs.MARGIN_RIGHT_LENGTH_PERCENTAGE);
			return p.getMps(this) + amountOfLeftMargin();
		}

		/// <summary>
		/// Tests this object first, so a region returns itself.
		/// </summary>
		public FORegion getContainingRegion()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.getParent())
			{
				if (owa2 is FORegion)
				{
					return (FORegion)owa2;
				}
			}
			return null;
		}

		/// <summary>
		/// Stops at the first block-level node, so only an inline between this object and its block
		/// is found; this object itself is tested first.
		/// </summary>
		public FOInline getContainingInlineOrNull()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.getParent())
			{
				if (owa2 is FOInline)
				{
					return (FOInline)owa2;
				}
				if (owa2 is BlockLevelNode)
				{
					break;
				}
			}
			return null;
		}

		public BlockLevelNode getContainingBlockLevelNode()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.getParent())
			{
				if (owa2 is BlockLevelNode)
				{
					return (BlockLevelNode) owa2;
				}
			}
			return null;
		}

		public FOStaticContent getContainingStaticContent()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.getParent())
			{
				if (owa2 is FOStaticContent)
				{
					return (FOStaticContent) owa2;
				}
			}
			return null;
		}

		/// <summary>
		/// Starts at the parent and skips SubRegion objects, so the answer is the nearest other
		/// reference area above this object.
		/// </summary>
		public ObjectWithAttributes getContainingReferenceArea()
		{
			for (ObjectWithAttributes owa2 = m_parent; owa2 != null; owa2 = owa2.getParent())
			{
                if (owa2 is AReferenceArea && !(owa2 is SubRegion))
				{
					return owa2;
				}
			}
			return null;
		}

        /**
         * Returns the NFRA that will contain what I'm generating areas for.
         * @return
         */
        public ObjectWithAttributes getContainingNFRA()
        {
            // Starts at the parent, so a normal flow reference area does not return itself.
            for (ObjectWithAttributes owa = this.m_parent; owa != null; owa = owa.getParent())
            {
                if (owa is NormalFlowReferenceArea)
                {
                    return owa;
                }
	        }
	        return null;
        }


		public SpanReferenceArea getContainingSRA()
		{
			for (ObjectWithAttributes owa2 = m_parent; owa2 != null; owa2 = owa2.getParent())
			{
				if (owa2 is SpanReferenceArea)
				{
					return (SpanReferenceArea) owa2;
				}
			}
			return null;		
		}

		/// <summary>
		/// Reads the rendering context's current page sequence rather than the tree; without a
		/// context it logs and returns null.
		/// </summary>
		public FOPageSequence getContainingPageSequence()
		{
			if (m_rc != null)
			{
				return m_rc.getCurrentPageSequence();
			}
			Logger.getLogger().warning("could not get containing page sequence");
			return null;
		}

		public LogicalPage getContainingPage()
		{
			if (m_rc != null)
			{
				return m_rc.getLogicalPage();
			}
			Logger.getLogger().warning("could not get containing page");
			return null;
		}

		public FOLine getContainingLine()
		{
			for (ObjectWithAttributes owa2 = m_parent; owa2 != null; owa2 = owa2.getParent())
			{
				if (owa2 is FOLine)
				{
					return (FOLine) owa2;
				}
			}
			return null;		
		}

		/// <summary>
		/// Before border plus before padding, both already adjusted for a split part.
		/// </summary>
		public int getBorderAndPaddingBefore()
		{
			int result = getPaddingBefore();
			int block_progression_dimension = getBorderBeforeWidth();
			block_progression_dimension += result;

			return block_progression_dimension;
		}

		/// <summary>
		/// Compares allocation heights; with a region of 700000 and a block of 720000 it returns
		/// true, and without a containing region it returns false.
		/// </summary>
		public bool getBlockExceedsSizeOfContainingRegion()
		{
			FORegion fro = getContainingRegion();
			if (fro != null)
			{
				if (fro.allocation_block_progression_dimension < allocation_block_progression_dimension)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when keep-with-next within page or column already holds, or when keep-together
		/// within column or page is always or a positive integer.
		/// </summary>
		public bool keepTogetherWithinPagePercentage()
		{
			if (getHasKeepWithNextWithinPageOrColumn())
			{
				// already catered for
				return true;
			}

			Property pp = get(PropertyIDs.KEEP_TOGETHER);
			Property pp2 = pp.get(PropertyIDs.KEEP_TOGETHER_WITHIN_COLUMN);

			// Column is checked before page; either one passing is enough.
			if (!pp2.getIsAuto(this))
			{
				if ("always".Equals(pp2.getString(this)))
				{
					return true;
				}
				if (pp2.getInteger(this) > 0)
				{
					return true;
				}
			}
			Property pp3 = pp.get(PropertyIDs.KEEP_TOGETHER_WITHIN_PAGE);
			if (!pp3.getIsAuto(this))
			{
				if ("always".Equals(pp3.getString(this)))
				{
					return true;
				}
				if (pp3.getInteger(this) > 0)
				{
					return true;
				}
			}
			return false;
			
		}

        public ObjectWithAttributes setPart(constants.ePart part)
        {
            _part = part;
            return this;
        }

        /// <summary>
        /// A tail part is the piece after the split point; head and tail are set through setPart
        /// when an object is divided.
        /// </summary>
        public bool getIsTrailingPart()
        {
	        return (_part == constants.ePart.tail);
        }

        public bool getIsLeadingPart()
        {
	        return (_part == constants.ePart.head);
        }


        public constants.ePart getPart()
        {
            return _part;
        }

        /// <summary>
        /// Anything other than all means the object was split, which the edge-specific getters then
        /// consult.
        /// </summary>
        public bool getHasBeenSplit()
        {
	        return _part != constants.ePart.all;
        }

        /// <summary>
        /// Matches the exact runtime type only, so a subclass of t is not found; the search starts
        /// at the parent.
        /// </summary>
        public ObjectWithAttributes getContaining(Type t)
        {
            for (ObjectWithAttributes owa = m_parent; owa != null; owa = owa.m_parent)
            {
                if (owa.GetType().Equals(t))
                {
                    return owa;
                }
            }
            return null;
        }

		/// <summary>
		/// Starts at this object, so a table returns itself.
		/// </summary>
		public FOTable getContainingTable()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.m_parent)
			{
				if (owa2 is FOTable)
				{
					return (FOTable) owa2;
				}
			}
			return null;
		}

		public FOTableRow getContainingTableRow()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.m_parent)
			{
				if (owa2 is FOTableRow)
				{
					return (FOTableRow) owa2;
				}
			}
			return null;
		}

		public FOFloatBase getContainingFloat()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.m_parent)
			{
				if (owa2 is FOFloatBase)
				{
					return (FOFloatBase) owa2;
				}
			}
			return null;
		}

		public FOTableCell getContainingCell()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.m_parent)
			{
				if (owa2 is FOTableCell)
				{
					return (FOTableCell) owa2;
				}
			}
			return null;
		}

		public FOTableBody getContainingTableBody()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.m_parent)
			{
				if (owa2 is FOTableBody)
				{
					return (FOTableBody) owa2;
				}
			}
			return null;
		}

        /**
         * Get the containing fo:list-block.
         *
         * If property is set, we get the FIRST parent that has that instance set on it or any of it's descendants
         *
         * property = null means we just jump to the first list block we find.
         *
         * @param property
         * @return
         */
		public FOListBlock getContainingListBlock(Property property)
		{
            // With a null property the first list block among the ancestors is returned; with a
            // property, the search returns the first list block at or above the nearest object,
            // this one or an ancestor, that holds that exact Property instance.
            bool we_De_Must_Start = false;
            if (property == null)
            {
                we_De_Must_Start = true;
            }

            // Holding the instance on this object starts the search at the parent straight away.
            if (property != null && getHasPropertyInstance(property))
            {
                we_De_Must_Start = true;
            }

			for (ObjectWithAttributes owa2 = getParent(); owa2 != null; owa2 = owa2.m_parent)
            {
                if (!we_De_Must_Start)
                {
                    // Until an ancestor holding the instance is met, list blocks are passed over.
                    if (owa2.getHasPropertyInstance(property))
                    {
                        we_De_Must_Start = true;
                    }
                }

                if (we_De_Must_Start)
                {
                    if (owa2 is FOListBlock)
                    {
                        return (FOListBlock)owa2;
                    }
                }
            }
			return null;
		}

		public FOTableHeaderOrFooter getContainingTableHeaderOrFooter()
		{
			for (ObjectWithAttributes owa2 = this; owa2 != null; owa2 = owa2.m_parent)
			{
				if (owa2 is FOTableHeaderOrFooter)
				{
					return (FOTableHeaderOrFooter) owa2;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Tests only this object's own map; GetHasProperty and HasProperty give the same answers.
		/// </summary>
		public bool GetHasProperty(short id)
		{
			if (m_properties == null) return false;
			return m_properties.ContainsKey(id);
		}


		public bool HasProperty(short id)
		{
			if (m_properties == null) return false;
			return m_properties.ContainsKey(id);
		}

		// we have to do identity comparisons on property instances
		// as there is no setter for new-attribute while loading
		// using CONST and setter say this->my_prop_value = true; cannot compile
		public bool getHasPropertyInstance(Property property)
		{
			// Compares by reference, so an equal value held in a different instance does not
			// count; property must be non-null because its id is read.
			if (m_properties == null)
			{
				return false;
			}
			if (m_properties.ContainsKey(property.getId()))
			{
				Property p = m_properties.get(property.getId());
				if (p != null)
                {
                    if (p == property)
                    {
                        return true;
                    }
                }
			}
			return false;
		}
		
		public void calcBackgroundTraits()
		{
            background_color = get(PropertyIDs.BACKGROUND_COLOR).getColor(this);
		}

		/// <summary>
		/// Walks up to the document root and calls Debugger.Break when this object is not attached
		/// under an FODocument_Implementation.
		/// </summary>
		public void checkObjectIsChildOfFODocument()
		{
			ObjectWithAttributes parent = this;
			while (parent != null)
			{
				if (parent is FODocument_Implementation)
				{
					break;
				}
				parent = parent.getParent();
			}
			if (!(parent is FODocument_Implementation))
			{
			    Debugger.Break();
			}
		}

		/// <summary>
		/// Flips the sign of the object number, so negating twice restores it.
		/// </summary>
		protected void negateObjectNumber()
		{
			m_object_number *= -1;
		}

		/// <summary>
		/// Only the first or an unsplit part carries a break before; other values such as auto or
		/// an unknown keyword give None.
		/// </summary>
		public constants.BreakType getPageOrColumnBreakBefore()
		{
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					return constants.BreakType.None;
				}
			}

			Property p = get(PropertyIDs.BREAK_BEFORE);
			String value = p.getString(this);
			if ("auto".Equals(value))
			{
				return constants.BreakType.None;
			}
			if ("page".Equals(value))
			{
				return constants.BreakType.page_before;
			}

			if ("column".Equals(value))
			{
	            return constants.BreakType.column;
	        }
	        if ("odd-page".Equals(value))
	        {
	            return constants.BreakType.odd_page;
	        }
	        if ("even-page".Equals(value))
	        {
	            return constants.BreakType.even_page;
	        }
	        return constants.BreakType.None;
	    }


		/// <summary>
		/// Only the last or an unsplit part carries a break after; this reads the specified text
		/// rather than getString, unlike the break-before method.
		/// </summary>
		public constants.BreakType getPageOrColumnBreakAfter()
		{
			if (getHasBeenSplit())
			{
				if (!getIsTrailingPart())
				{
					return constants.BreakType.None;
				}
			}
			String value = get(PropertyIDs.BREAK_AFTER).getSpecifiedWithUnits();
			if ("page".Equals(value))
			{
				return constants.BreakType.page_after;
			}
            if ("even-page".Equals(value))
            {
                return constants.BreakType.even_page;
            }
            if ("odd-page".Equals(value))
            {
                return constants.BreakType.odd_page;
            }
            if ("column".Equals(value))
			{
	            return constants.BreakType.column;
	        }
	        return constants.BreakType.None;
	    }

	    public int getLineNumber()
		{
			return _location_line;
		}

		public String getXMLLocation()
		{
			int line_number = _location_line;
			StringBuilder buffer = new StringBuilder();
			buffer.Append("line " + line_number + " pos " + _location_pos);
			
			return buffer.ToString();
		}

		public void setXMLLocation(int line, int pos)
		{
			_location_line = line;
			_location_pos = pos;
		}

		/// <summary>
		/// Leaves the location unchanged when the context or its iterator is missing.
		/// </summary>
		public void setXMLLocation(XMLContext context)
		{
			if (context != null && context.current_itr != null)
			{
				_location_line = context.current_itr.getLineNumber();
				_location_pos = context.current_itr.getLinePosition();
			}
		}


		/// <summary>
		/// Builds this object from its XML element. The order matters: wrapper attributes are
		/// copied before createProperties, so the element's own attributes overwrite them;
		/// prevailing inlines are processed after, so their keep properties are added on top;
		/// z-index and change bars then read the parent and the finished properties.
		/// </summary>
		public ObjectWithAttributes setProperties_ZOrder_Parent(ExtendedMap<string, string> attrs, XMLContext context, bool set_parent)
		{
			setXMLLocation(context);
			if (set_parent)
			{
				// context must be non-null when set_parent is true, because the candidate parent
				// is taken from its stack.
				ObjectWithAttributes parent = context.peek();
				// wrappers like web:element may cause real nested fo:wrappers in the
				// xml, skip those so the correct parent gets set
				while (parent is ITreatAsWrapper || this is InlineLevelNode && parent is ITextGoesInParentBlock)
				{

					// Wrapper parents are skipped, and inline-level nodes also skip parents whose
					// text goes into the parent block, so the parent set is one that lays out this
					// object.
					parent = parent.getParent();
				}
				if (parent != null)
				{
					setParent(parent);
				}
			}

			// an xml <fo:wrapper> or an xml web widget
			copyInheritedPropertiesFromContainingWrapper(context);

			// Runs before setPrevailingInlines, whose inline keep-together handling relies on
			// createCompoundProperty finding any keep container already built here.
			createProperties(context, attrs);

			// set all the prevailing inlines at link local scope
			setPrevailingInlines(m_rc, context);
			
			if (m_parent == null)
			{
				// we're the root, so set our z-index to root 
				z_index = 0;
			}
			else
			{
				z_index = m_parent.z_index;
			}
			// z-index adds to the inherited stacking level rather than replacing it.
			if (GetHasProperty(PropertyIDs.Z_INDEX))
			{
				int override_z = get(PropertyIDs.Z_INDEX).getInteger(this);
				z_index += override_z;
			}
			if (m_rc != null)
			{
				// store change bars for each object, in case anyone needs them
				if (m_rc.getChangeBarsUsedInThisDocument())
				{
					_change_bar_prevailing_generation = m_rc.getChangeBarPrevailingSetNumber();
				}
			}

			// Only the first prevailing FOBasicLink is used, because of the break after it.
			if (!ExtendedList<object>.empty(m_prevailingInlines))
            {
                // for each object where a link has prevailed see if we can grab the target and internal destination
                foreach (FOInline inline in m_prevailingInlines)
                {
                    if (inline is FOBasicLink)
                    {
                        // The external branch also records the internal destination text, which
                        // resolves to that property's value, inherited or default.
                        if (inline.GetHasProperty(PropertyIDs.EXTERNAL_DESTINATION))
                        {
                            Property p = inline.get(PropertyIDs.EXTERNAL_DESTINATION);
                            addProperty(PropertyIDs.EXTERNAL_DESTINATION, p);
                            setHyperlinkInternalDestination(inline.get(PropertyIDs.INTERNAL_DESTINATION).getString(inline));

                            // The link's object number marks this object as inside the link, and
                            // the written flag is cleared so the link is emitted again for it.
                            setHyperlinkNumber(inline.getObjectNumber());
                            setHyperlinkWritten(false);

                        }//external
                        if (inline.GetHasProperty(PropertyIDs.INTERNAL_DESTINATION))
                        {
                            Property p = inline.get(PropertyIDs.INTERNAL_DESTINATION);
                            addProperty(PropertyIDs.INTERNAL_DESTINATION, p);
                            setHyperlinkInternalDestination(inline.get(PropertyIDs.INTERNAL_DESTINATION).getString(inline));

                            setHyperlinkNumber(inline.getObjectNumber());
                            setHyperlinkWritten(false);

                        }//internal
                        break;
                    }
                }

            }
			return this;
		}

		/// <summary>
		/// Moves only the allocation offsets; content offsets and dimensions are unchanged.
		/// </summary>
		public void offsetObject(int offset_x, int offset_y)
		{
			allocation_offset_left_edge += offset_x;
			allocation_offset_top_edge += offset_y;
		}

		/// <summary>
		/// Keep-with-previous belongs to the first part of a split; column strength is checked
		/// before page.
		/// </summary>
		public bool getHasKeepWithPrevWithinPage()
		{
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					return false;
				}
			}
			if (!GetHasProperty(PropertyIDs.KEEP_WITH_PREVIOUS))
			{
				return false;
			}

			Property keep = get(PropertyIDs.KEEP_WITH_PREVIOUS);
        
			if (getKeepWithinColumn(keep))
			{
				return true;
			}
			return getKeepWithinPage(keep);
		}



		/// <summary>
		/// A head part does not keep with the next object; a keep within line counts as well as one
		/// within column.
		/// </summary>
		public bool getKeepWithNextWithinColumn()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					return false;
				}
			}
			if (!GetHasProperty(PropertyIDs.KEEP_WITH_NEXT))
			{
				return false;
			}
			Property keep = get(PropertyIDs.KEEP_WITH_NEXT);
			if (getKeepWithinLine(keep))
			{
				return true;
			}
			return getKeepWithinColumn(keep);
		}

		public bool getKeepWithPrevWithinColumn()
		{
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					return false;
				}
			}
			if (!GetHasProperty(PropertyIDs.KEEP_WITH_PREVIOUS))
			{
				return false;
			}
			Property keep = get(PropertyIDs.KEEP_WITH_PREVIOUS);
			if (getKeepWithinLine(keep))
			{
				return true;
			}
			return getKeepWithinColumn(keep);
		}

		public bool getKeepWithNextWithinLine()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					return false;
				}
			}
			if (!GetHasProperty(PropertyIDs.KEEP_WITH_NEXT))
			{
				return false;
			}
			Property keep = get(PropertyIDs.KEEP_WITH_NEXT);
			return getKeepWithinLine(keep);
		}

		/// <summary>
		/// The component is fetched with the previous-within-page id for any keep property passed
		/// in; auto or 0 give false, and any other text, always included, gives true.
		/// </summary>
		public bool getKeepWithinPage(Property keep)
		{
			Property keepPage = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_PAGE);
			String v = keepPage.getString(this);
			if ("auto".Equals(v) || "0".Equals(v))
			{
				return false;
			}
			return true;
		}

		private bool getKeepWithinLine(Property keep)
		{
			Property keepLine = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_LINE);
			String v = keepLine.getString(this);
			if ("auto".Equals(v) || "0".Equals(v))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Unlike the getHas variants this does not check that keep-with-next is on this object, so
		/// an inherited or default value also decides.
		/// </summary>
		public bool getKeepWithNextOnPageOrColumn()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					return false;
				}
			}
			Property keep = get(PropertyIDs.KEEP_WITH_NEXT);
			Property keepPage = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_PAGE);
			String v = keepPage.getString(this);
			// Page is tested first; only when it is auto or 0 does the column component decide.
			if ("auto".Equals(v) || "0".Equals(v))
			{
				Property keepColumn = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_COLUMN);
				v = keepColumn.getString(this);
				if ("auto".Equals(v) || "0".Equals(v))
				{
					return false;
				}
			}
			return true;
		}
		
		public bool getKeepWithNextOnPage()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					return false;
				}
			}
			Property keep = get(PropertyIDs.KEEP_WITH_NEXT);
			Property keepPage = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_PAGE);
			String v = keepPage.getString(this);
			if ("auto".Equals(v) || "0".Equals(v))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// A head part returns false; otherwise a within-line value that is not auto or 0 gives
		/// true, and failing that the within-column value decides.
		/// </summary>
		public bool getKeepWithPreviousOnLine()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					return false;
				}
			}
			Property keep = get(PropertyIDs.KEEP_WITH_PREVIOUS);
			Property keepPage = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_LINE);
			String v = keepPage.getString(this);
			if ("auto".Equals(v) || "0".Equals(v))
			{
				Property keepColumn = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_COLUMN);
				v = keepColumn.getString(this);
				if ("auto".Equals(v) || "0".Equals(v))
				{
					return false;
				}
			}
			return true;
		}
		

		/// <summary>
		/// Looks only at this object's own map, with no inheritance, relative mapping or default;
		/// null when absent.
		/// </summary>
		public Property internalGet(short id)
		{
			if (m_properties == null)
			{
				return null;
			}
			return m_properties.get(id);
		}
	
		/// <summary>
		/// In right-to-left text start becomes right and end becomes left; the containing block's
		/// direction, which may be this object's own when it is block-level, overrides traits_rtl.
		/// </summary>
		protected String getTextAlignConsideringWritingMode()
		{
			String textAlign = get(PropertyIDs.TEXT_ALIGN).getString(this);
			BlockLevelNode bln = getContainingBlockLevelNode();
			bool doesRtl = traits_rtl;
			if (bln != null)
			{
				doesRtl = bln.traits_rtl;
			}
			if (doesRtl)
			{
				if ("start".Equals(textAlign))
				{
					textAlign = "right";
				}
				else if ("end".Equals(textAlign))
				{
					textAlign = "left";
				}
			}
			return textAlign;
		}

		protected String getTextAlignLastConsideringWritingMode()
		{
			String textAlignLast = get(PropertyIDs.TEXT_ALIGN_LAST).getString(this);
			bool doesRTL = traits_rtl;
			BlockLevelNode bln = getContainingBlockLevelNode();
			if (bln != null)
			{
				doesRTL = bln.traits_rtl;
			}
			if (doesRTL)
			{
				if ("start".Equals(textAlignLast))
				{
					textAlignLast = "right";
				}
				else if ("end".Equals(textAlignLast))
				{
					textAlignLast = "left";
				}
			}
			return textAlignLast;
		}

		/// <summary>
		/// Clears the map in place, so every object sharing this map loses its properties too.
		/// </summary>
		protected void clearAttributes()
		{
			if (m_properties != null)
			{
				m_properties.Clear();
			}
		}

		public Borders getBorders()
		{
			return _myborders;
		}

		/// <summary>
		/// sources is expected nearest ancestor first, as disconnectFromParent builds it; applying
		/// from the end lets nearer objects overwrite farther ones while keys already on this
		/// object stay protected.
		/// </summary>
		public void copyInheritedObjectsFrom(ExtendedList<object> sources)
		{
			if (sources == null || sources.size() == 0)
			{
				return;
			}
			ExtendedList<short> existing_keys = null;
			if (m_properties != null)
			{
				existing_keys = new ExtendedList<short>(m_properties.Keys);
			}

			for (int i = sources.Count - 1; i >= 0; i--)
			{
				internalAppendInheritedAttributes((ObjectWithAttributes)sources[i], true, existing_keys);
			}
		}

		/// <summary>
		/// Copies from one object above without overwriting any key this object already has.
		/// </summary>
		public void copyOneLevelAboveFrom(ObjectWithAttributes source)
		{
			if (source == null)
			{
				return;
			}
			ExtendedList<short> existing_keys = null;

			if (m_properties != null)
			{
				existing_keys = new ExtendedList<short>(m_properties.Keys);
			}
			copyOneLevelAboveFrom(source, true, existing_keys);
		}

		private void copyOneLevelAboveFrom(ObjectWithAttributes source, bool copyingFromNestedElements, ExtendedList<short> existing_keys)
		{
			if (source.m_properties == null)
			{
				return;
			}
			if (m_properties == null)
			{
				m_properties = new ExtendedMap<short, Property>();
			}

			foreach (Property property in source.m_properties.Values)
			{
				// Only character data receives properties here; for any other object the loop
				// copies nothing.
				if (this is PCDATA)
				{
					short id = property.getId();
					bool transfer_this_property = false;
					// The reverse of inheritance: only ids that are not inherited are copied,
					// because inherited ones already reach character data through get.
					if (!Ids.inherited[(int)id])
					{
						transfer_this_property = true;
					}
					switch (id)
					{
						case 81:
						case 82:
						case PropertyIDs.MARGIN_LEFT_LENGTH_PERCENTAGE:
						case PropertyIDs.MARGIN_RIGHT_LENGTH_PERCENTAGE:
							// margins are never copied onto character data
							transfer_this_property = false;
							break;
					}

					if (transfer_this_property)
					{
						if (existing_keys != null)
						{
							if (existing_keys.contains(id))
							{
								transfer_this_property = false;
							}
						}

						if (transfer_this_property)
						{
							m_properties[id] = source.m_properties[id];
						}
					}
				}
			}
		}

		public void setBordersCollapsedToCells(bool value)
		{
			_borders_are_collapsed_to_cells = value;
		}

		/// <summary>
		/// Reads the head Borders node only, which is the column-0 entry for table cells; collapsed
		/// borders or none give 0.
		/// </summary>
		public int getBorderStartWidth()
		{
			if (_borders_are_collapsed_to_cells)
			{
				return 0;
			}
			if (_myborders == null)
			{
				return 0;
			}
			return _myborders.width_start;
		}

		public int getBorderWidthEnd()
		{
			if (_borders_are_collapsed_to_cells)
			{
				return 0;
			}
			if (_myborders == null)
			{
				return 0;
			}
			return _myborders.width_end;
		}

		/// <summary>
		/// A head part drops its after border unless the conditionality is retain; collapsed
		/// borders or none then give 0, and otherwise the widest after border over the chain is
		/// returned.
		/// </summary>
		public int getBorderAfterWidth()
		{
			if (getHasBeenSplit())
			{
				if (getIsLeadingPart())
				{
					if (!getRetainAfterBorderOnSplit())
					{
						return 0;
					}
				}
			}
			if (_borders_are_collapsed_to_cells)
			{
				return 0;
			}
			if (_myborders == null)
			{
				return 0;
			}
			int max_border_width = _myborders.getMaxBorderWidthAfter();
			return max_border_width;
		}

		public int getBorderBeforeWidth()
		{
			if (_borders_are_collapsed_to_cells)
			{
				return 0;
			}
			if (_myborders == null)
			{
				return 0;
			}
			// The mirror rule: a tail part drops its before border unless it is retained.
			if (getHasBeenSplit())
			{
				if (getIsTrailingPart())
				{
					if (!getRetainBeforeBorderOnSplit())
					{
						return 0;
					}
				}
			}
		    int max_border_width = _myborders.getMaxBorderWidthBefore();
		    return max_border_width;
		}

		public bool getRetainAfterBorderOnSplit()
		{
			// Passing the same id as relative id makes the default lookup use that id; a null
			// result means no retain.
			BorderWidthLengthConditionalProperty b2 = (BorderWidthLengthConditionalProperty) get(PropertyIDs.BORDER_AFTER_WIDTH, PropertyIDs.BORDER_AFTER_WIDTH);
			if (b2 == null)
			{
				return false;
			}
			return b2.getRetain();
		}

		public bool getRetainBeforeBorderOnSplit()
		{
			BorderWidthLengthConditionalProperty b2 = (BorderWidthLengthConditionalProperty) get(PropertyIDs.BORDER_BEFORE_WIDTH, PropertyIDs.BORDER_BEFORE_WIDTH);
			return b2.getRetain();
		}

		public bool getRetainStartBorderOnSplit()
		{
			BorderWidthLengthConditionalProperty b2 = (BorderWidthLengthConditionalProperty) get(PropertyIDs.BORDER_START_WIDTH, PropertyIDs.BORDER_START_WIDTH);
			return b2.getRetain();
		}

		public bool getRetainEndBorderOnSplit()
		{
			BorderWidthLengthConditionalProperty b2 = (BorderWidthLengthConditionalProperty) get(PropertyIDs.BORDER_END_WIDTH, PropertyIDs.BORDER_END_WIDTH);
			return b2.getRetain();
		}

		/**
		 * This is used for displaying errors.  I want to display
		 * the incoming XML tag rather than the eventual FO.
		 * @return
		 */
		public virtual String getDescriptionForErrorMessages()
		{
			// Virtual so subclasses can describe their XML element in messages; the base returns
			// the generic word element.
			return "element";
		}

		public virtual bool getCanContainCharacterData()
		{
			return false;
		}

		/// <summary>
		/// Returns the resolved id property as text.
		/// </summary>
		public String id()
		{
			return get(PropertyIDs.ID).getString(this);
		}

		/// <summary>
		/// True when something separates the content from the top edge: being a reference area, a
		/// positive before padding or a non-zero before border, all after split adjustment.
		/// </summary>
		public bool getIsFencedAtTop()
		{
			if (this is AReferenceArea)
			{
				return true;
			}
			int padding = getPaddingBefore();
			if (padding > 0)
			{
				return true;
			}
			int borders = getBorderBeforeWidth();
			return borders != 0;
		}

		public bool getIsFencedAtBottom()
		{
			if (this is AReferenceArea)
			{
				return true;
			}
			int padding = getPaddingAfter();
			if (padding > 0)
			{
				return true;
			}
			int borders = getBorderAfterWidth();
			return borders != 0;
		}

		/// <summary>
		/// Copies other's borders through Borders.Clone, or clears them when other has none.
		/// </summary>
		public void setBordersToCloneOf(ObjectWithAttributes other)
		{
			if (other != null && other._myborders != null)
			{
				_myborders = (Borders)other._myborders.Clone();
			}
			else
			{
				_myborders = null;
			}
		}

		public long getObjectNumber()
		{
			return m_object_number;
		}

		/// <summary>
		/// Returns 0 for a root, which is also the number of an object built without a context.
		/// </summary>
		public long getObjectNumberOfParent()
		{
			if (m_parent == null)
			{
				return 0;
			}
			return m_parent.getObjectNumber();
		}

		/// <summary>
		/// Markers without a non-empty marker-class-name are reported and ignored; the rest are
		/// appended to the list for their class, which is created on first use.
		/// </summary>
		public void addMarker(FOMarker marker)
		{
			if (!marker.GetHasProperty(PropertyIDs.MARKER_CLASS_NAME))
			{
				Logger.getLogger().warning("marker at " + marker.getXMLLocation() + " has no marker-class-name attribute");
				return;
			}
			String name = marker.get(PropertyIDs.MARKER_CLASS_NAME).getSpecifiedWithUnits();
			if (StringHelper.empty(name))
			{
				Logger.getLogger().warning("marker at " + marker.getXMLLocation() + " has no marker-class-name attribute");
				return;
			}
			if (_markers == null)
			{
				_markers = new ExtendedMap<object,object>();
			}
			// The map holds lists as plain objects, so each value is cast back to the list type it
			// was stored as.
			ExtendedList<object> list = (ExtendedList<object>)_markers.getObject(name);
			if (list == null)
			{
				list = new ExtendedList<object>();
				_markers.setObject(name, list);	
			}
			list.push_back(marker);
		}

		public ExtendedMap<object,object> getMarkers()
		{
			return _markers;
		}

		/// <summary>
		/// True only when block-progression-dimension is on this object and its optimum is not
		/// auto; a minimum or maximum alone does not count. getHasBPDProperty gives the same
		/// answer.
		/// </summary>
		public bool getHasHeightProperty()
		{
			if (GetHasProperty(PropertyIDs.BLOCK_PROGRESSION_DIMENSION))
			{
				if (!get(PropertyIDs.BLOCK_PROGRESSION_DIMENSION).get(PropertyIDs.OPTIMUM).getIsAuto(this))
				{
					// more than just minimum and maximum, needs a default spec
					return true;
				}
			}
			return false;
		}

		public bool getHasBPDProperty()
		{
			if (GetHasProperty(PropertyIDs.BLOCK_PROGRESSION_DIMENSION))
			{
				if (!get(PropertyIDs.BLOCK_PROGRESSION_DIMENSION).get(PropertyIDs.OPTIMUM).getIsAuto(this))
				{
					// more than just minimum and maximum, needs a default spec
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Like the page-or-column version but recognises only column; page breaks give None here.
		/// </summary>
		public constants.BreakType getColumnBreakBefore()
		{
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					return constants.BreakType.None;
				}
			}
			Property p = get(PropertyIDs.BREAK_BEFORE);
			String value = p.getString(this);
			if ("column".Equals(value))
			{
				return constants.BreakType.column;
			}
			return constants.BreakType.None;
		}

		public constants.BreakType getColumnBreakAfter()
		{
			if (getHasBeenSplit())
			{
				if (!getIsTrailingPart())
				{
					return constants.BreakType.None;
				}
			}
			Property p = get(PropertyIDs.BREAK_AFTER);
			String value = p.getString(this);
			if ("column".Equals(value))
			{
				return constants.BreakType.column;
			}
			return constants.BreakType.None;
		}

		/// <summary>
		/// True only when span is on this object and resolves to all.
		/// </summary>
		public bool getIsSpanAll()
		{
			if (!GetHasProperty(PropertyIDs.SPAN))
			{
				return false;
			}
			if ("all".Equals(get(PropertyIDs.SPAN).getString(this)))
			{
				return true;
			}
			return false;
		}

		public constants.eSpanType getSpanType()
		{
			if (getIsSpanAll())
			{
				return constants.eSpanType.all;
			}
			return constants.eSpanType.none;
		}

		public void setLocation(int line, int pos)
		{
			_location_line = line;
			_location_pos = pos;
		}

		public int getXMLLocationLine()
		{
			return _location_line;
		}

		public int getXMLLocationPos()
		{
			return _location_pos;
		}

		public virtual bool getAllowsText()
		{
			return false;
		}

		/// <summary>
		/// Collects every ancestor nearest first and copies their inherited properties onto this
		/// object, so later lookups no longer depend on the parent chain; m_parent itself is kept.
		/// </summary>
		public void disconnectFromParent()
		{
			ExtendedList<object> stack = new ExtendedList<object>();
			ObjectWithAttributes parent = getParent();
			while (parent != null)
			{
				stack.push_back(parent);
				parent = parent.getParent();
			}
			copyInheritedObjectsFrom(stack);
			// A line caches its vertical offset from the normal flow reference area here, computed
			// through the parent chain because the stack argument is null.
			if (this is FOLine)
			{
				FOLine fol = (FOLine)this;
				fol.cached_top_offset = fol.getCumulativeOffsetFromNFRA_V(null);
			}
			_disconnectedFromParents = true;
		}

		/// <summary>
		/// Ranks keep strength within page: auto or an empty value give 0, always gives 999999 so
		/// it ranks above any integer strength below that, and anything else is parsed by
		/// IntHelper.
		/// </summary>
		private int getStrengthWithinPage(short id)
		{
			KeepInherit k = (KeepInherit) get(id);
		    String value = k.getWithinPage().getSpecifiedWithUnits();
		    if ("auto".Equals(value) || value.Length == 0)
			{
				return 0;
			}
			if ("always".Equals(value))
			{
				return 999999;
			}
			return IntHelper.intFromString(value);
		}

		/// <summary>
		/// The same ranking for the within-line component.
		/// </summary>
		private int getStrengthWithinLine(short id)
		{
			KeepInherit k = (KeepInherit) get(id);
			String value = k.getWithinLine().getSpecifiedWithUnits();
			if ("auto".Equals(value) || value.Length == 0)
			{
				return 0;
			}
			if ("always".Equals(value))
			{
				return 999999;
			}
			return IntHelper.intFromString(value);
		}

		public int getKeepWithNextStrength()
		{
			return getStrengthWithinPage(PropertyIDs.KEEP_WITH_NEXT);
		}

		public int getKeepWithNextStrengthWithinLine()
		{
			return getStrengthWithinLine(PropertyIDs.KEEP_WITH_NEXT);
		}

		public int getKeepWithPrevStrengthWithinLine()
		{
			return getStrengthWithinLine(PropertyIDs.KEEP_WITH_PREVIOUS);
		}
		public int getKeepTogetherStrengthWithinLine()
		{
			return getStrengthWithinLine(PropertyIDs.KEEP_TOGETHER);
		}
		public int getKeepWithPrevStrength()
		{
			return getStrengthWithinPage(PropertyIDs.KEEP_WITH_PREVIOUS);
		}

		/// <summary>
		/// Same sum as getBorderAndPaddingBlock, with each side following the split rules.
		/// </summary>
		public int getBordersAndPaddingBlockProgressionDimension()
		{
		    int total = getBorderAndPaddingBefore();
		    int after_padding = getPaddingAfter();

		    total += getBorderAfterWidth();
		    total += after_padding;

		    return total;
		}

		public virtual bool getHasMoreThanOneBlockHorizontally()
		{
			return false;
		}

		public virtual bool getCanContainBlockLevelChildren()
		{
			return false;
		}

		public virtual bool getCanContainInlineLevelChildren()
		{
			return false;
		}

		public ExtendedList<object> getFloatsDescendantFromThisRefArea()
		{
			return _floats_contained_in_this_ref_area;
		}

		/// <summary>
		/// True for an unsplit object or a head part.
		/// </summary>
		public bool getIsFirst()
		{
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// True for an unsplit object or a tail part.
		/// </summary>
		public bool getIsLastPart()
		{
			if (getHasBeenSplit())
			{
				if (!getIsTrailingPart())
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Derives the traits once per object: direction first, because borders and left and right
		/// padding depend on it, then borders, background, foreground colour and padding. Borders
		/// use the split state at the time of the call, so a split part has to be marked before
		/// this runs.
		/// </summary>
		public ObjectWithAttributes calcTraits()
		{
			if (traits_calculated)
			{
				return this;
			}
			traits_calculated = true;

			// Only rl-tb counts as right-to-left here.
			bool doesRTL = "rl-tb".Equals(get(PropertyIDs.WRITING_MODE).getString(this));
			traits_rtl = doesRTL;

			createBordersFromTraits();

			calcBackgroundTraits();

	        foreground_color = get(PropertyIDs.COLOR).getColor(this);

	        // Negative padding is logged and clamped to 0.
	        padding_bottom = get(PropertyIDs.PADDING_BOTTOM_LENGTH_CONDITIONAL_PERCENTAGE).getMps(this);
	        if (padding_bottom < 0)
	        {
	            Logger.getLogger().warning("element from " + getXMLLocation()+ " has negative padding.  Padding cannot be negative, see spec 7.7.35 ");
	            padding_bottom = 0;
	        }
	        padding_top = get(PropertyIDs.PADDING_TOP_LENGTH_CONDITIONAL_PERCENTAGE).getMps(this);
	        if (padding_top < 0)
	        {
	            Logger.getLogger().warning("element from " + getXMLLocation()+ " has negative padding.  Padding cannot be negative, see spec 7.7.35 ");
	            padding_top = 0;
	        }
	        // For rl-tb the end padding lands on the left and the start padding on the right; with
	        // padding-start 4000 in rl-tb, padding_right becomes 4000.
	        if (doesRTL)
	        {
	            padding_left = get(PropertyIDs.PADDING_END_LENGTH_CONDITIONAL_PERCENTAGE).getMps(this);
	            padding_right = get(PropertyIDs.PADDING_START_LENGTH_CONDITIONAL_PERCENTAGE).getMps(this);
	        }
	        else
	        {
	            padding_left = get(PropertyIDs.PADDING_START_LENGTH_CONDITIONAL_PERCENTAGE).getMps(this);
	            padding_right = get(PropertyIDs.PADDING_END_LENGTH_CONDITIONAL_PERCENTAGE).getMps(this);
	        }
	        if (padding_right < 0)
	        {
                Logger.getLogger().warning("element from " + getXMLLocation()+ " has negative padding.  Padding cannot be negative, see spec 7.7.35 ");
	            padding_right = 0;
	        }
	        if (padding_left < 0)
	        {
                Logger.getLogger().warning("element from " + getXMLLocation()+ " has negative padding.  Padding cannot be negative, see spec 7.7.35 ");
	            padding_left = 0;
	        }

			return this;
		}

		/// <summary>
		/// Sets one side on the Borders node whose column_offset equals col_num, appending a node
		/// at the end of the chain when none matches. Left and right also update the start and end
		/// widths: in rtl left is the end and right the start.
		/// </summary>
		public void setBorder(constants.border_side which, constants.border_style style, int width, FOColour color, int col_num, bool rtl)
		{
			Borders b = _myborders;
			bool found = false;
			for (; b != null; b = b.next)
			{
				if (b.column_offset == col_num)
				{
					found = true;
					break;
				}
			}
			if (!found)
			{
				b = new Borders();
				b.column_offset = col_num;
				if (_myborders == null)
				{
					_myborders = b;
				}
				else
				{
					for (Borders b2 = _myborders; b2 != null; b2 = b2.next)
					{
						if (b2.next == null)
						{
							b2.next = b;
							break;
						}
					}
				}
			}
			// Top and bottom set width, style and colour only; start and end widths change just
			// for left and right.
			switch (which)
			{
				case constants.border_side.top:
					b.width_top = width;
					b.style_top = style;
					b.color_top = color;
					break;
				case constants.border_side.bottom:
					b.width_bottom = width;
					b.style_bottom = style;
					b.color_bottom = color;
					break;
				case constants.border_side.left:
					b.width_left = width;
					if (rtl)
					{
						b.width_end = width;
					}
					else
					{
						b.width_start = width;
					}
					b.style_left = style;
					b.color_left = color;
					break;
				case constants.border_side.right:
					b.width_right = width;
					if (rtl)
					{
						b.width_start = width;
					}
					else
					{
						b.width_end = width;
					}
					b.style_right = style;
					b.color_right = color;
					break;
			}
		}
		
		/// <summary>
		/// Changes only the style on the head node; with no borders, a none style returns without
		/// creating a node, and any other style creates one.
		/// </summary>
		public void setBorder(constants.border_side which, constants.border_style style)
		{
			Borders b = _myborders;
			if (_myborders == null)
			{
				if (style == constants.border_style.none)
				{
					return;
				}
				_myborders = new Borders();
				b = _myborders;
			}
			switch (which)
			{
				case constants.border_side.top:
					b.style_top = style;
					break;
				case constants.border_side.bottom:
					b.style_bottom = style;
					break;
				case constants.border_side.left:
					b.style_left = style;
					break;
				case constants.border_side.right:
					b.style_right = style;
					break;
			}
		}

		/// <summary>
		/// False when there are no borders or Borders.getHasAnyNonZero says none is set.
		/// </summary>
		public bool getHasAnyBorders()
		{
			if (_myborders != null)
			{
				if (_myborders.getHasAnyNonZero())
				{
					return true;
				}
			}
			return false;
		}
	
		/// <summary>
		/// Sets style and width on the head node; a node is created unless the style is none and
		/// the width is 0, and left and right also set start or end for the given direction.
		/// </summary>
		public void setBorder(constants.border_side which, constants.border_style style, int width, bool rtl)
		{
			Borders b = _myborders;
			if (_myborders == null)
			{
				if (style == constants.border_style.none && width == 0)
				{
					return;
				}
				_myborders = new Borders();
				b = _myborders;
			}
			switch (which)
			{
				case constants.border_side.top:
					b.style_top = style;
					b.width_top = width;
					break;
				case constants.border_side.bottom:
					b.style_bottom = style;
					b.width_bottom = width;
					break;
				case constants.border_side.left:
					b.style_left = style;
					b.width_left = width;
					if (!rtl)
					{
						b.width_start = width;
					}
					else
					{
						b.width_end = width;
					}
					break;
				case constants.border_side.right:
					b.style_right = style;
					b.width_right = width;
					if (rtl)
					{
						b.width_start = width;
					}
					else
					{
						b.width_end = width;
					}
					break;
			}
		}
		
		/// <summary>
		/// Changes only the width on the head node; the start and end widths are left as they were.
		/// A zero width with no borders creates nothing.
		/// </summary>
		public void setBorder_SideWidth(constants.border_side which, int width)
		{
			Borders b = _myborders;
			if (_myborders == null)
			{
				if (width == 0)
				{
					return;
				}
				_myborders = new Borders();
				b = _myborders;
			}
			switch (which)
			{
				case constants.border_side.top:
					b.width_top = width;
					break;
				case constants.border_side.bottom:
					b.width_bottom = width;
					break;
				case constants.border_side.left:
					b.width_left = width;
					break;
				case constants.border_side.right:
					b.width_right = width;
					break;
			}
		}
	
		public void clearBorders()
		{
			_myborders = null;
		}

		/// <summary>
		/// unknown when there are no borders; otherwise the head node's record of where its end
		/// border came from.
		/// </summary>
		public constants.border_collapsed_from getBorderEndFrom()
		{
			if (_myborders == null)
			{
				return constants.border_collapsed_from.unknown;
			}
			return _myborders.from_end;
		}

		protected void setBordersWidthsToZero()
		{
			if (_myborders != null)
			{
				_myborders.setBordersWidthsToZero();
			}
		}

		/// <summary>
		/// True for a computed colour that is not transparent, for any background-color held on
		/// this object itself even if transparent, or for a background-image that resolves to
		/// something other than none.
		/// </summary>
		protected bool getHasBackgroundColorOrImage()
		{
			if ((background_color != null && !background_color.getIsTransparent()))
			{
				return true;
			}
			if (GetHasProperty(PropertyIDs.BACKGROUND_COLOR))
			{
				return true;
			}
			Property background = get(PropertyIDs.BACKGROUND_IMAGE);
			if (!background.getIsNone())
			{
				return true;
			}
			return false;
		}

		/**
		 * Have to work out what this 'real' jnumber was
		 * @return
		 */
		public virtual int getHeightOfRetainedBottomBorderUncollapsed()
		{
			// Zero unless the after border is retained on split; otherwise the widest after border
			// before collapsing.
			if (!getRetainAfterBorderOnSplit())
			{
				return 0;
			}
			if (_myborders == null)
			{
				return 0;
			}
			return _myborders.getMaxBorderWidthAfterUncollapsed();
		}

		/**
		 * Have to work out what this 'real' jnumber was
		 * @return
		 */
		public virtual int getHeightOfBottomBorderUncollapsed()
		{
			if (_myborders == null)
			{
				return 0;
			}
			return _myborders.getMaxBorderWidthAfterUncollapsed();
		}

		/**
		 * Have to work out what this 'real' jnumber was
		 * @return
		 */
		public virtual int getHeightOfTopBorderUncollapsed()
		{
			if (_myborders == null)
			{
				return 0;
			}
			return _myborders.getMaxBorderWidthBeforeUncollapsed();
		}

        /// <summary>
        /// Mirrors getIndentAfter for the before side with the same formula, the same region
        /// padding rule and the same permanent cache.
        /// </summary>
        public int getIndentBefore()
        {
            if (_cached_before_indent_is_set)
            {
                // already calculated
                return _cached_before_indent;
            }

            // the padding is margin/padding 'inside' the border
			int padding_before = getPaddingBefore();

			// Regions ignore their own padding here unless the settings allow padding on regions.
			if (!m_rc.Settings.AllowPaddingOnRegions && this is FORegion)
			{
				padding_before = 0;
			}

            int border_before = getBorderBeforeWidth();

            int result = 0;       // simple objects inherit 

            int formula_result = 0;

		    // a simple block inherits its block progression vertically according to the rules above.
		    if (m_parent != null)
		    {
			    formula_result -= m_parent.getIndentBefore();
		    }
		    formula_result -= padding_before;
		    formula_result -= border_before;

            if (this is AReferenceArea)
            {
                result = formula_result + padding_before + border_before;
            }
            else
            {
				int my_ancestor_indent = 0;
				// since we ARE the region (!) this routine caches 0 for our indent since all browsers inherit 0
				// necessary when deciding whether tablebody gets expanded, for example
				if (m_parent != null)
				{
					my_ancestor_indent = m_parent.getIndentBefore();
				}
				result = my_ancestor_indent + formula_result + padding_before + border_before;
            }
            _cached_before_indent = result;
            _cached_before_indent_is_set = true;
            return result;
        }

		public virtual int getAdditionalCostIfLastElementOnPage(bool head_is_leading_part)
		{
			return 0;
		}

		/// <summary>
		/// Returns false when the float is already listed; otherwise appends it, creating the list
		/// on first use, and returns true.
		/// </summary>
		public bool addFloatToReferenceArea(FOFloatBase flot)
		{
			if (_floats_contained_in_this_ref_area == null)
			{
				_floats_contained_in_this_ref_area = new ExtendedList<object>();
			}
			else if (_floats_contained_in_this_ref_area.contains(flot))
			{
			    return false;
			}
		    _floats_contained_in_this_ref_area.push_back(flot);
		    return true;
		}

        /**
         * Get the bottom allocation edge below which the next normal object may be placed
         * @param rc
         * @param style  one of 'start', 'end', 'inside' or 'outside'
         */
        public int getBottomOfLowestFloat(RenderingContext rc, String style)
        {
            // Returns 0 when no float matches the style, meaning nothing pushes the next object
            // down.
            int lowest_below = 0;
            if (!ExtendedList<object>.empty(_floats_contained_in_this_ref_area))
            {
                foreach (FOFloatBase flot in _floats_contained_in_this_ref_area)
                {
                    // Only floats whose side matches style are measured; the empty branches fall
                    // through to the measurement and everything else is skipped.
                    if (flot.getIsStartFloat() && ("start".Equals(style)))
                    {
                    }
                    else if (flot.getIsEndFloat() && ("end".Equals(style)))
                    {
                    }
                    else if (flot.getIsInsideFloat() && ("inside".Equals(style)))
                    {
                    }
                    else if (flot.getIsOutsideFloat() && ("outside".Equals(style)))
                    {
                    }
                    else continue;

                    // One past the float's bottom edge: a float at top 10000 with height 20000
                    // gives 30001.
                    lowest_below = Math.Max(lowest_below, flot.allocation_offset_top_edge + flot.allocation_block_progression_dimension + 1);

                }
            }
            return lowest_below;
        }

        public void deleteFloatsAfterAndIncluding(FOFloatBase flot)
        {
	        if (ExtendedList<object>.empty(_floats_contained_in_this_ref_area))
			{
				return;
			}

	        // Finds the float by reference and truncates the list at its index; when it is absent
	        // the list is left as it was.
	        int i = 0;
	        while (i < _floats_contained_in_this_ref_area.size())
	        {
				if (_floats_contained_in_this_ref_area.getAt(i) == flot)
				{
					_floats_contained_in_this_ref_area.truncate(i);
					break;
				}
				i++;
	        }
        }


		/// <summary>
		/// Only reference areas clear their list, and the list instance is kept.
		/// </summary>
		public void clearFloatsContainedInThisReferenceArea()
        {
            if (this is AReferenceArea)
            {
                if (_floats_contained_in_this_ref_area != null)
                {
                    _floats_contained_in_this_ref_area.clear();
                }
            }
        }


        private void copyInheritedPropertiesFromContainingWrapper(XMLContext context)
        {
            //eg               <web:element xmlns:web="http://www.w3.org/1999/XSL/Format" xmlns="http://www.w3.org/1999/XSL/Format">
            //                     <web:attribute name="content-height">scale-to-fit</web:attribute>
            //                   <web:attribute name="content-width">scale-to-fit</web:attribute>
            //                     <web:element name="fo:block-container">
            //						<web:attribute name="break-after">odd-page</web:attribute>
            //        <fo:block text-align="center" font-family="Times" font-weight="bold" color="red" font-style="oblique">

            ObjectWithAttributes parent = context.peekWrapperStack();
            // Only a wrapper on the context's wrapper stack passes attributes on, with no
            // protected keys, so createProperties called afterwards is what lets the element's own
            // attributes win.
            if (parent is ITreatAsWrapper)
            {
                internalAppendInheritedAttributes(parent, false, null);
            }
        }

	    public int getChangeBarPrevailingGeneration()
	    {
	        return _change_bar_prevailing_generation;
	    }

		/// <summary>
		/// Copies the source's marker map into a new map, so the two objects hold separate maps
		/// whose lists are the same instances; the source keeps its markers, and an empty source
		/// leaves this object's markers unchanged.
		/// </summary>
		public void moveMarkersFrom(ObjectWithAttributes source)
		{
			ExtendedMap<object,object> source_markers = source.getMarkers();
			if (!(ExtendedMap<object,object>.empty(source_markers)))
			{
				// clone the map, as it's dangerous to use a single map for 2 objects
				this._markers = new ExtendedMap<object,object>(source_markers);
			}
		}
    
        /**
         * Get a property's specified value, choosing the opt / min attribute in the resultant compound object
         * according to math rule 2.3.1 (app k ) ie opt -> min -> fail
         * @param id
         * @return
         */
        public int getOptThenMin(short id)
        {
            // Uses the optimum when it is not auto, else the minimum, else 0; with optimum auto
            // and minimum 30000 the result is 30000.
            Property p = get(id); // eg BLOCK_PROGRESSION_DIMENSION
            int result = 0;
            Property p2 = p.get(PropertyIDs.OPTIMUM);
            if (!p2.getIsAuto(this))
            {
                result = p2.getMps(this);
            }
            else
            {
                // try again for min
                p2 = p.get(PropertyIDs.MINIMUM);
                if (!p2.getIsAuto(this))
                {
                    result = p2.getMps(this);
                }
            }
            return result;
        }

        /**
         * Get a property's opt value, in milli points
         * @param id
         * @return
         */
        public int getOpt(short id)
        {
            // Returns 0 when the optimum is auto.
            Property p = get(id); // eg BLOCK_PROGRESSION_DIMENSION
            int result = 0;
            Property p2 = p.get(PropertyIDs.OPTIMUM);
            if (!p2.getIsAuto(this))
            {
                result = p2.getMps(this);
            }
            return result;
        }

        /**
         * Get a property's min value, in milli points
         * @param id
         * @return
         */
        public int getMin(short id)
        {
            // Returns 0 when the minimum is auto.
            Property p = get(id); // eg BLOCK_PROGRESSION_DIMENSION
            int result = 0;
            Property p2 = p.get(PropertyIDs.MINIMUM);
            if (!p2.getIsAuto(this))
            {
                result = p2.getMps(this);
            }
            return result;
        }

        /**
         *
         * @param target is the specific instance of a properly we want to find
         * @return whether the passed instance has been copied anywhere on this object
         */
	    public bool getHasThisInstanceOfAProperty(Property target)
	    {
		    // Identity check on this object's own map, the same test as getHasPropertyInstance.
		    if (m_properties == null)
		    {
			    return false;
		    }
		    if (!GetHasProperty(target.getId()))
		    {
			    return false;
		    }
		    Property specified = m_properties.get(target.getId());
		    if (target == specified)
		    {
			    return true;
		    }
		    return false;
	    }

        /// <summary>
        /// Applies a specified block-progression-dimension to the computed content height, subject
        /// to several gates: the element must accept heights, be unsplit or the head part, allow
        /// recalculation and hold the property itself. The target is then checked against the
        /// containing region and table rules before the content and allocation sizes are rewritten.
        /// </summary>
        public void setBlockProgressionDimensionIfSpecified(bool is_absolutely_positioned)
        {
			if (!getHeightPropertyAppliesToThisElement())
			{
				return;
			}

            // Only the first part of a split takes the specified height.
            if (getHasBeenSplit())
            {
                if (!getIsLeadingPart())
                {
                    return;
                }
            }

	        if (!getBDPCanBeRecalculated())
	        {
	            return;
	        }

          	if (!GetHasProperty(PropertyIDs.BLOCK_PROGRESSION_DIMENSION))
			{
				return;
			}
			Property bpd = get(PropertyIDs.BLOCK_PROGRESSION_DIMENSION);
			Property max = bpd.get(PropertyIDs.MAXIMUM);
			Property opt = bpd.get(PropertyIDs.OPTIMUM);
			Property min = bpd.get(PropertyIDs.MINIMUM);

			int target = 0;
			bool do_it = false;

            // With an optimum set the target is the optimum, raised to the maximum when the
            // content is taller than the optimum: optimum 50000, maximum 80000 and content 60000
            // give 80000.
            if (!opt.getIsAuto(this))
            {
                // as computed above, really looking at content height
                do_it = true;

                target = opt.getMps(this);

                if (!max.getIsAuto(this))
                {
                    int max_val = max.getMps(this);
                    if (target < content_block_progression_dimension)
                    {
                        if (max_val > target)
                        {
                            target = max_val;
                        }
                    }
                }
            }
            else
            {
				// Without an optimum a minimum applies only when it is larger than the content,
				// for example minimum 30000 and content 20000 give 30000.
				if (!min.getIsAuto(this))
				{
					target = min.getMps(this);
					if (target > content_block_progression_dimension)
					{
						do_it = true;
					}
				}
				// Otherwise a maximum applies only when it is smaller than the content, shrinking
				// it; maximum 10000 and content 20000 give 10000.
				if (!do_it && !max.getIsAuto(this))
				{
					target = max.getMps(this);
					if (target < content_block_progression_dimension)
					{
						do_it = true;
					}
				}
            }

            if (do_it == false)
            {
                return;
            }

            // dont make it too high for the available space
            FORegion fre = getContainingRegion();
		    // A target taller than the region's content height is dropped, except inside a float,
		    // where the check does not apply.
		    bool is_too_high = false;
            if (fre != null)
            {
                FOFloatBase flot = getContainingFloat();
                if (flot == null)
                {
                    if (target > fre.content_block_progression_dimension)
                    {
                        is_too_high = true;
                    }
                }
		    }

			// With table height rules, a target smaller than the current allocation is refused, so
			// a table is not shrunk below its laid-out height.
			if (getApplyTableHeightAlgorithms())
			{
                if (target < allocation_block_progression_dimension)
                {
                    is_too_high = true;
                }
            }

            if (!is_too_high)
		    {

                // we are setting the value on ourselves that we TOLD our parent about

                int diff = target - allocation_block_progression_dimension;
			    // diff is measured against the allocation before it is rewritten, so it is the
			    // growth that the table expansion below distributes.
			    content_block_progression_dimension = target;

                // At 90 or 270 degrees the content height runs across the parent, so it sets the
                // inline allocation instead of the block one.
                if (getRotationDegrees(90, 270))
                {
                    allocation_ipd = content_block_progression_dimension + getBorderAndPaddingBlock();
                }
                else
                {
                    allocation_block_progression_dimension = content_block_progression_dimension + getBorderAndPaddingBlock();
                }

			    // Only growth is handed to the table's last row, and only when the setting is on.
			    if (m_rc.Settings.ExpandLastCellOfFixedHeightTable && diff > 0)
			    {
				    if (this is FOTable)
				    {
					    FOTable table = (FOTable) this;
					    table.expandLastRowToMeetTableHeight(m_rc, diff);
				    }
			    }
		    }
        }



		protected constants.ePositionedByUser getAbsolutelyPositioned()
		{
			return _is_absolutely_positioned;
		}

		/// <summary>
		/// Only block containers can be absolutely positioned; any other object caches no, logging
		/// a warning when absolute-position is on it.
		/// </summary>
		public bool getIsAbsolutelyPositioned()
		{
			if (!(this is FOBlockContainer))
			{
				_is_absolutely_positioned = constants.ePositionedByUser.no;
				if (GetHasProperty(PropertyIDs.ABSOLUTE_POSITION))
				{
					Logger.getLogger().warning("the absolute-position property should only appear on a block-container object, was found on "+getDescriptionForErrorMessages()+" at " + getXMLLocation());
					return false;
				}
				return false;
			}
			// For a block container the property is resolved once; fixed and absolute give yes,
			// and auto or any other value give no.
			if (_is_absolutely_positioned == constants.ePositionedByUser.dunno)
			{
				Property abpos = get(PropertyIDs.ABSOLUTE_POSITION);
				if (abpos.getIsAuto(this))
				{
					_is_absolutely_positioned = constants.ePositionedByUser.no;
					return false;
				}
				String value = abpos.getString(this);
				if ("fixed".Equals(value) || "absolute".Equals(value))
				{
					_is_absolutely_positioned = constants.ePositionedByUser.yes_absolutely;
					return true;
				}	
				_is_absolutely_positioned = constants.ePositionedByUser.no;
			}
			return (_is_absolutely_positioned != constants.ePositionedByUser.no);
		}

    /// <summary>
    /// Keeps only the floats whose anchors are still found by visiting this object, so floats
    /// anchored in parts split away are dropped; non-visitable objects and empty lists are left
    /// alone.
    /// </summary>
    public void removeFloatsForBlocksSplitOff()
    {
	    if (!(this is IVisitable))
	    {
		    return;
	    }
	    if (ExtendedList<object>.empty(_floats_contained_in_this_ref_area))
	    {
			return;
		}
			ExtendedList<object> newFloats = new ExtendedList<object>();

		    ExtendedList<object> markers = new ExtendedList<object>();
	    // The visitor fills markers with the float anchors found below this object, in visiting
	    // order, which sets the order of the rebuilt list.
	    FloatAnchorCollectorVisitor visitor = new FloatAnchorCollectorVisitor(markers);
	    IVisitable visitable = (IVisitable)this;
	    visitable.accept(visitor);
	    if (!ExtendedList<object>.empty(markers))
	    {
		    foreach (ObjectWithAttributes obj in markers)
		    {
                FOFloatBase flot = null;
                if (obj is FOFloatAnchor_InlineLevel)
				{
					FOFloatAnchor_InlineLevel flot_marker = (FOFloatAnchor_InlineLevel) obj;
					flot = flot_marker.getFloat();
				}
                else if (obj is FOFloatAnchor_BlockLevel)
				{
					FOFloatAnchor_BlockLevel flot_marker = (FOFloatAnchor_BlockLevel)obj;
					flot = flot_marker.getFloat();
				}

				// A float is kept only if it was already registered here, so visiting cannot add
				// new floats.
				if (flot != null)
				{
					if (_floats_contained_in_this_ref_area.contains(flot))
					{
						newFloats.push_back(flot);
					}
				}
		    }
	    }
	    _floats_contained_in_this_ref_area = newFloats;
    }

		/// <summary>
		/// Returns the live map, not a copy; setProperties likewise adopts the caller's map, and
		/// both sides then share it.
		/// </summary>
		public ExtendedMap<short, Property> getProperties()
		{
			return this.m_properties;
		}

		public void setProperties(ExtendedMap<short, Property> props)
		{
			this.m_properties = props;
		}

		/// <summary>
		/// Returns proposed_ipd unchanged.
		/// </summary>
		public int getMaxWidthFitsWithinParentWidth(bool is_absolutely_positioned, int proposed_ipd)
		{
			return proposed_ipd;
		}

		/// <summary>
		/// Virtual; the base builds borders only when some border width is non-zero.
		/// </summary>
		public virtual void getBordersOnly(RenderingContext rc, AreaStack stack, SegmentListWrapper segment_list_holder)
		{
			if (getHasAnyBorders())
			{
				BorderCreator creator = BorderCreatorFactory.create(rc, this, segment_list_holder);
				creator.createBorders(rc, stack, this, 0, 0, 0);
			}
		}

		/// <summary>
		/// Virtual; the base builds a background only when getHasBackgroundColorOrImage finds one.
		/// </summary>
		public virtual void getBackgroundOnly(RenderingContext rc, TransformationStack tstack, SegmentListWrapper segment_list_holder, ExtendedList<object> background_image_list)
		{
			if (getHasBackgroundColorOrImage())
			{
				BackgroundCreator creator = new BackgroundCreator(rc, this, segment_list_holder, background_image_list);
				creator.createBackground(rc, tstack, this, 0, 0);
			}
		}

		/// <summary>
		/// Break attributes do not apply to table cells or table bodies; everything else applies.
		/// </summary>
		private bool getAttributeApplies(String attribute_name)
		{
			if ("break-after".Equals(attribute_name) || "break-before".Equals(attribute_name))
			{
				if (this is FOTableCell)
				{
					return false;
				}
				if (this is FOTableBody)
				{
					return false;
				}
			}
			return true;
		}

		/**
		 * Means we may recalculated during multiple layout phases (to get the real number)
		 * instead of being locked by Keep-together on subprop of BPD
		 */
		public virtual bool getBDPCanBeRecalculated()
		{
			// The base allows setBlockProgressionDimensionIfSpecified to recalculate; subclasses
			// can return false to keep a height fixed.
			return true;
		}

		/**
		 * Get the cumulative horizontal offset from a certain object.
		 * @param stack  this is the areastack of reference areas saved
		 * @param true if we are accepting a left offset, false if we are accepting a top offset
		 * @return
		 */
		public int getCumulativeOffsetFromReferenceArea(AreaStack stack, bool horizontal, bool from_region, bool from_nfra)
		{
			// Starts from this object's own allocation offset and adds each ancestor's content and
			// allocation offsets until the stopping reference area, whose own offsets are not
			// added.
			int result = 0;
			if (horizontal)
			{
				result = allocation_offset_left_edge;
			}
			else
			{
				result = allocation_offset_top_edge;
			}
			// The ancestors come nearest first from the tree, or from a reversed copy of the stack
			// when one is given and this is not an out-of-line element.
			ExtendedList<ObjectWithAttributes> parents = getCumulativeOffsetParents(stack);
			if (parents != null)
			{
				foreach (ObjectWithAttributes parent in parents)
				{
					// Without a region or flow target the first reference area stops the sum; with
					// from_region only a region stops it and with from_nfra only a normal flow
					// reference area. Example from the flow: a block at top 2000 inside a block
					// with top 5000 and content offset 1000 gives 2000 + 1000 + 5000 = 8000.
					if (parent is AReferenceArea)
					{
                        if (from_region)
                        {
                            if (parent is FORegion)
                            {
                                // subsidiary areas will typically become populated after we finish, as long as we reference them by reference!
                                break;
                            }
                        }
                        else if (from_nfra)
                        {
                            if (parent is NormalFlowReferenceArea)
                            {
                                // subsidiary areas will typically become populated after we finish, as long as we reference them by reference!
                                break;
                            }
                        }
                        else {
						    break;
                        }
					}
					// Skips this object when it appears in the list, since its own offset is
					// already in result.
					if (this == parent)
					{
						continue;
					}
					if (horizontal)
					{
						result += parent.content_offset_left_edge;
						result += parent.allocation_offset_left_edge;
					}
					else
					{
						result += parent.content_offset_top_edge;
						result += parent.allocation_offset_top_edge;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The vertical variant that builds the ancestor list from the tree every time, ignoring
		/// any area stack, with the same stopping rules.
		/// </summary>
		public int getCumulativeOffsetFromReferenceAreaV(bool from_region, bool from_nfra)
		{
			int result = allocation_offset_top_edge;

			ExtendedList<object> parents = new ExtendedList<object>();
            for (ObjectWithAttributes owa = getParent(); owa != null; owa = owa.getParent())
            {
                parents.push_back(owa);
            }

			if (parents != null)
			{
				foreach (ObjectWithAttributes obj in parents)
				{
					if (obj is AReferenceArea)
					{
                        if (from_region)
                        {
                            if (obj is FORegion)
                            {
                                // subsidiary areas will typically become populated after we finish, as long as we reference them by reference!
                                break;
                            }
						}
						else if (from_nfra)
						{
							if (obj is NormalFlowReferenceArea)
							{
								// subsidiary areas will typically become populated after we finish, as long as we reference them by reference!
								break;
							}
						}
						else
						{
							break;
						}
					}
					if (this == obj)
					{
						continue;
					}

					result += obj.content_offset_top_edge;
					result += obj.allocation_offset_top_edge;
				}
			}
			return result;
		}


		/**
		 * This is how far from the top of the region to get to the nearest same-height part of this area
		 * @param stack
		 * @return
		 */
        public int getCumulativeOffsetFromReferenceAreaV(AreaStack stack)
		{
			// Stops at the nearest reference area of any kind.
			return getCumulativeOffsetFromReferenceArea(stack, false, false, false);
		}

        public int getCumulativeOffsetFromNFRA_V(AreaStack stack)
        {
            return getCumulativeOffsetFromReferenceArea(stack, false, false, true);
        }

		public int getCumulativeOffsetFromNFRA_H(AreaStack stack)
		{
			return getCumulativeOffsetFromReferenceArea(stack, true, false, true);
		}

		/**
		 * @param other
		 * @return true if the other overlaps us. Objects with the same start point are considered 
		 * to overlap, including if one is a zero height line area and the other a BPD-containing FOLine
		 */
		public bool getOverlapsVertically(AreaStack stack, ObjectWithAttributes other)
		{
			// The object with a non-zero height, preferring other, becomes obj1, so a zero-height
			// line compared with a sized one is measured against the sized one's span.
			ObjectWithAttributes obj1 = null;
			ObjectWithAttributes obj2 = null;
			if (other.allocation_block_progression_dimension != 0)
			{
				obj1 = other;
				obj2 = this;
			}
			else
			{
				obj1 = this;
				obj2 = other;
			}

			int our_offset = obj1.getCumulativeOffsetFromReferenceAreaV(stack);
			int other_offset = obj2.getCumulativeOffsetFromReferenceAreaV(stack);
			// Overlap means obj2's top lies within obj1's span inclusive; with obj1 at 10000 and
			// height 5000, tops from 10000 to 15000 overlap and 15001 does not.
			if (other_offset >= our_offset)
			{
				if (other_offset <= our_offset + obj1.allocation_block_progression_dimension)
				{
					return true;
				}
			}
			return false;

		}

		public int getCumulativeOffsetFromReferenceAreaH(AreaStack stack)
		{
			return getCumulativeOffsetFromReferenceArea(stack, true, false, false);
		}


		/**
		 * Determine a list of the objects we'll need to bump into to get from this point
		 * to the start of a reference area
		 **/
		private ExtendedList<ObjectWithAttributes> getCumulativeOffsetParents(AreaStack stack)
		{
			// Out-of-line elements ignore the stack and use their parent chain.
			ExtendedList<ObjectWithAttributes> result = null;
			if (stack == null || this is IOutOfLineElement)
			{
                //building the list in order!!
				result = new ExtendedList<ObjectWithAttributes>();

				// getParent() gets you the wrong answer if you want the parent of a line object, line objects are freaks.
				for (ObjectWithAttributes p = m_parent; p != null; p = p.getParent())
				{
					// building the list is order!
					result.push_back(p);
				}
			}
			else
			{
				//building the list in  reverse order!!
				result = stack.getImplStackCopy().reversed();
			}
			return result;

		}
	
		public bool getBPDLocked()
		{
			return _bpd_locked;
		}

		public void setBPDLocked(bool locked)
		{
			_bpd_locked = locked;
		}
		
		/**
		 * is this area going to rotate in a vertical writing mode (which means horizontally in lr-tb)?
		 */
	    public bool getRotationDegrees(int value1, int value2)
	    {
		    // True when the checked reference orientation equals either value, for example (90,
		    // 270) to test for a sideways area.
		    int degrees = getRotationDegreesChecked();
		    return (degrees == value1 || degrees == value2);
	    }

		/// <summary>
		/// Reads reference-orientation from this object only and folds negatives onto 0, 90, 180 or
		/// 270; unlisted text, such as 45 or 360, gives 0.
		/// </summary>
		public int getRotationDegreesChecked()
		{
			if (!GetHasProperty(PropertyIDs.REFERENCE_ORIENTATION))
			{
				return 0;
			}

			String value = get(PropertyIDs.REFERENCE_ORIENTATION).getSpecifiedWithUnits();
			if ("90".Equals(value) || "-270".Equals(value))
			{
				return 90;
			}
			if ("180".Equals(value) || "-180".Equals(value))
			{
				return 180;
			}
			if ("270".Equals(value) || "-90".Equals(value))
			{
				return 270;
			}
			return 0;
		}

		public int getCumulativeOffsetFromRegionV(AreaStack stack)
		{
			return getCumulativeOffsetFromReferenceArea(stack, false, true, false);
		}

		public int getCumulativeOffsetFromRegionH(AreaStack stack)
		{
			return getCumulativeOffsetFromReferenceArea(stack, true, true, false);
		}

		/// <summary>
		/// Includes this object and excludes the region, ordered from the outermost object down to
		/// this one because each is pushed to the front.
		/// </summary>
		public ExtendedList<ObjectWithAttributes> getParentsToRegion()
		{
			ExtendedList<ObjectWithAttributes> result = new ExtendedList<ObjectWithAttributes>();

			for (ObjectWithAttributes obj = this; obj != null; obj = obj.getParent())
			{
                if (obj is FORegion)
				{
					break;
				}
				result.push_front(obj);
			}

			return result;
		}

		/// <summary>
		/// Same ordering, stopping at either a main reference area or a region, neither of which is
		/// included.
		/// </summary>
		public ExtendedList<object> getParentsToMainReferenceArea()
		{
			ExtendedList<object> result = new ExtendedList<object>();

			for (ObjectWithAttributes obj = this; obj != null; obj = obj.getParent())
			{
				if (obj is MainReferenceArea)
				{
					break;
				}
                if (obj is FORegion)
                {
                    break;
                }
				result.push_front(obj);
			}

			return result;
		}

		/**
* Assuming you are in the coordinate system of this object, is the point within the allocation of this object?
*
*    for text example:
*    if the parent block is a pure image,  the block is being used to align it.
*    for path example:
*    if the path is outside the image, the path should be cropped out.
*    NB the point is defined relative to our allocation, so we don't care where this object really lives
*    @param point must be relative to the parent of this object
* @return
*/
public bool containsPoint(XY point)
{
// Both ranges are inclusive, so a point exactly on the far edge, such as x equal to
// allocation_ipd, is inside.
return
(point.ax >= 0
&&
point.ax <= this.allocation_ipd
&&
point.ay >= 0
&&
point.ay <= this.allocation_block_progression_dimension
);
}


	/// <summary>
	/// Sums each level's checked rotation from the region down to this object and reduces it modulo
	/// 360, so 90 and 270 give 0.
	/// </summary>
	public int getCumulativeRotationDegreesFromRegion()
	{
		ExtendedList<ObjectWithAttributes> parents = getParentsToRegion();

		int tally = 0;

		foreach (ObjectWithAttributes obj in parents)
		{
			tally += obj.getRotationDegreesChecked();
		}
		tally %= 360;

		return tally;
	}


	public Transform getTransformToContainingRegion()
	{
		ExtendedList<ObjectWithAttributes> parents = getParentsToRegion();
	    TransformationStack tstack = new TransformationStack();
	    // Starts from identity and pushes an allocation then a content transform for each object
	    // from the outermost down, so the top of the stack combines them all.
	    tstack.pushIdentity(null);


		foreach (ObjectWithAttributes obj in parents)
		{
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, obj));
			tstack.push(TransformationHelper.makeContentTransform(tstack, obj));
		}
		Transform transform = tstack.peek();
		return transform;
	}

	/// <summary>
	/// The same construction, stopping at the main reference area instead of the region.
	/// </summary>
	public Transform getTransformToContainingMainReferenceArea()
	{
		ExtendedList<object> parents = getParentsToMainReferenceArea();
	    TransformationStack tstack = new TransformationStack();
	    tstack.pushIdentity(null);


		foreach (ObjectWithAttributes obj in parents)
		{
			tstack.push(TransformationHelper.makeAllocationTransform(tstack, obj));
			tstack.push(TransformationHelper.makeContentTransform(tstack, obj));
		}
		Transform transform = tstack.peek();
		return transform;
	}


		/// <summary>
		/// Sums vertical offsets up to, but not including, the nearest table body; reference areas
		/// do not stop this walk.
		/// </summary>
		public int getCumulativeOffsetFromTableBody(AreaStack stack)
		{
			int result = allocation_offset_top_edge;

			ExtendedList<ObjectWithAttributes> parents = getCumulativeOffsetParents(stack);
			if (parents != null)
			{
				foreach (ObjectWithAttributes parent in parents)
				{
					if (parent is FOTableBody)
					{
						break;
					}
					if (this == parent)
					{
						//These refferences are to the same object. If true, no
						//need to recalulate offset;
						continue;
					}
					result += parent.content_offset_top_edge;
					result += parent.allocation_offset_top_edge;
				}
			}
			return result;
		}

		protected virtual bool getApplyTableHeightAlgorithms()
		{
			return false;
		}

		/// <summary>
		/// The base refuses a specified height; setBlockProgressionDimensionIfSpecified and the
		/// keep-together checks consult this.
		/// </summary>
		public virtual bool getHeightPropertyAppliesToThisElement()
		{
			return false;
		}

        //the source for this is: XSL_FO_Constraints.html#block-progression-dimension
		public bool GetMarginAppliesToThisElement()
		{
			// Anchors, placeholders and index range markers take no margins; block containers,
			// lists, tables, list parts and the listed inline formatting objects do, and anything
			// else does not.
			if (this is FOIndexRangeBegin_BlockLevel || this is FOIndexRangeEnd_BlockLevel
				|| this is FOFloatAnchor_BlockLevel
				|| this is FOWrapper_Placeholder_BlockLevel
				|| this is FOFolioPrefix)
			{
				return false;
			}
			if (this is FOSimplePageMaster || this is FORegionBody
				|| this is FOBlock || this is FOBlockContainer || this is FOTableAndCaption
				|| this is FOTable || this is FOListBlock || this is FOListItem)
			{
				return true;
			}
			if (this is FOListItemLabel || this is FOListItemBody)
			{
				// quote from spec for siblings
				// "When the property is specified with a value other than null on an fo:list-item
				// element, the corresponding property on any fo:list-item-label or fo:list-body-body
				// child element must have the value null. "
				// added as per spec patch
				return true;
			}
			if (this is FOTitle || this is FOCharacter || this is FOExternalGraphic
				|| this is FOInline || this is FOInlineContainer || this is FOLeader
				|| this is FOPageNumber || this is FOPageNumberCitation
				|| this is FOPageNumberCitationLast
				|| this is FOScalingValueCitation
				|| this is FOBasicLink)
			{
				// see p689
				return true;
			}
			return false;
		}

		/**
		 * Determine if we have available space in our current page for this block.
		 * This can be overridden where the object has a large block progression dimension
		 * as a part of its functionality
		 * both here and for regions means we don't have to special case the FORegion object
		 * in getCost()
		 * 
		 * if this is a line, this== the block containing it, not the line itself
		 *
		 * @param available_mps
		 */
		public bool getKeepTogetherInPageOrColumn(RenderingContext rc, int available_mps)
		{
			// Decides whether this object must be kept together in the available space. Always on
			// column or page gives true unless the block is taller than its region; a percentage
			// compares that share of the block's height with available_mps; failing that, a fixed
			// specified height keeps it together.
			Property keepTogether = get(PropertyIDs.KEEP_TOGETHER);
			Property withinPage = keepTogether.get(PropertyIDs.KEEP_TOGETHER_WITHIN_PAGE);
			Property withinColumn = keepTogether.get(PropertyIDs.KEEP_TOGETHER_WITHIN_COLUMN);
			bool yes = false;
			int keeps_together_percentage = 0;
			// A column value other than always sets the percentage, which a page value then
			// overrides.
			if (!withinColumn.getIsAuto(this))
			{
				if ("always".Equals(withinColumn.getString(this)))
				{
					yes = true;
				}
				else
				{
					keeps_together_percentage = withinColumn.getInteger(this);
				}
			}
			if (!withinPage.getIsAuto(this))
			{
				if ("always".Equals(withinPage.getString(this)))
				{
					yes = true;
				}
				else
				{
					keeps_together_percentage = withinPage.getInteger(this);
				}
			}
			if (yes)
			{
				if (getBlockExceedsSizeOfContainingRegion())
				{
					Logger.getLogger().warning("block-level element at "+getXMLLocation()+" has keep-together='always' or  but is larger than containing region.  Block will be split over multiple pages");
					return false;
				}
				return true;
			}
			if (keeps_together_percentage > 0)
			{
				// check it's a number
                RegexWrapper rw = rc.getRegexWrapperFactory().make("^(-?\\d+(\\.\\d*)?|\\.\\d+)$");
				// Only a plain decimal page value is treated as a percentage; a column-only
				// percentage fails this check and falls through to the height rules.
				if (rw.getIsMatch(withinPage.getString(this)))
				{
					try
					{
                        double d = DoubleHelper.Parse(withinPage.getString(this));
						// With a height of 100000, within-page 50 and 40000 available, half the
						// height is 50000, which is more than 40000, so the result is true.
						int percentage = (int)(allocation_block_progression_dimension * d / 100.0);
						if (percentage > available_mps)
						{
							return true;
						}
						return false;
					}
					catch (Exception)
					{
					    // fall through to below
					}
				}
			}
            if (getHeightPropertyAppliesToThisElement())
			{
				if (GetHasProperty(PropertyIDs.BLOCK_PROGRESSION_DIMENSION))
				{
					BlockProgressionDimensionProperty bpd = (BlockProgressionDimensionProperty) get(PropertyIDs.BLOCK_PROGRESSION_DIMENSION);
					RangeOptimumProperty p = (RangeOptimumProperty) bpd.get(PropertyIDs.OPTIMUM);
					if (!p.getIsAuto(this))
					{
						bool ok = false;
                    // Outside table height rules a fixed optimum alone is enough; for tables the
                    // block must fit in its region and the optimum plus borders and padding must
                    // not be less than the content height.
                    if (!getApplyTableHeightAlgorithms())
						{
							ok = true;
						}
						else
						{
							if (getBlockExceedsSizeOfContainingRegion())
							{
								ok = false;
							}
							else if ((p.getMps(this) + getBordersAndPaddingBlockProgressionDimension()) < content_block_progression_dimension)
							{
								ok = false;
							}
			    			else
			    			{
				    			ok = true;
			    			}
						}
						if (ok)
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The resolved widows value as an integer.
		/// </summary>
		public int getWidows()
		{
			Property w = get(PropertyIDs.WIDOWS);
			int result = w.getInteger(this);
			return result;
		}

		public int getOrphans()
		{
			Property o = get(PropertyIDs.ORPHANS);
			int result = o.getInteger(this);
			return result;
		}

		/// <summary>
		/// Keep-with-next belongs to the last part of a split; column is checked before page.
		/// </summary>
		public bool getHasKeepWithNextWithinPageOrColumn()
		{
			if (getHasBeenSplit())
			{
				if (!getIsTrailingPart())
				{
					return false;
				}
			}
			if (!GetHasProperty(PropertyIDs.KEEP_WITH_NEXT))
			{
				return false;
			}
			Property keep = get(PropertyIDs.KEEP_WITH_NEXT);
			if (getKeepWithinColumn(keep))
			{
				return true;
			}
			return getKeepWithinPage(keep);
		}
		public bool getHasKeepWithPrevWithinPageOrColumn()
		{
			if (getHasBeenSplit())
			{
				if (!getIsLeadingPart())
				{
					return false;
				}
			}
			if (!GetHasProperty(PropertyIDs.KEEP_WITH_PREVIOUS))
			{
				return false;
			}
			Property keep = get(PropertyIDs.KEEP_WITH_PREVIOUS);
			if (getKeepWithinColumn(keep))
			{
				return true;
			}
			if (getKeepWithinPage(keep))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// auto or 0 mean no keep within column; any other text counts.
		/// </summary>
		private bool getKeepWithinColumn(Property keep)
		{
			Property keepColumn = keep.get(PropertyIDs.KEEP_WITH_PREVIOUS_WITHIN_COLUMN);
			String v = keepColumn.getString(this);
			if ("auto".Equals(v) || "0".Equals(v))
			{
				return false;
			}
			return true;
		}

		public void setCompletelyLoaded(bool value)
		{
			_completely_loaded = value;
		}

		public bool getCompletelyLoaded()
		{
			return _completely_loaded;
		}


		public virtual bool getShouldBreakAfterOnThisObjectBePromoted(ObjectWithAttributes maybe)
		{
			return false;
		}

		public RenderingContext getRC()
		{
			return m_rc;
		}

        /// <summary>
        /// True for objects whose indent counts from zero: those directly in a region or normal
        /// flow reference area, roots, lines, subregions and span reference areas.
        /// </summary>
        private bool getReturnZeroForIndent()
        {

            if (m_parent != null)
            {
                if (m_parent is FORegion)
                {
                    // ignore padding and border of region
                    return true;
                }
                if (m_parent is NormalFlowReferenceArea)
                {
                    // ignore padding and border of region
                    return true;
                }

            }

            if (m_parent == null)
            {
                return true;
            }

            if (this is FOLine)
            {
                return true;
            }

            if (this is SubRegion)
            {
                return true;
            }

            if (this is SpanReferenceArea)
            {
                return true;
            }

            return false;
        }
        /**
         * start or end indent only applies to certain kinds of objects
         *
         * @return
         */
        internal bool GetStartOrEndIndentApplies()
        {
            // Only page masters, region bodies, blocks, block containers, tables and lists compute
            // their own start and end indents; all other objects take the inherited value.
            if (this is FOSimplePageMaster || this is FORegionBody
            || this is FOBlock || this is FOBlockContainer || this is FOTableAndCaption
            || this is FOTable || this is FOListBlock || this is FOListItem)
                return true;
            return false;
        }


		/// <summary>
		/// Walks up until an object computes its own end indent or holds end-indent; reference
		/// areas and flows end the walk with 0, as does the root.
		/// </summary>
		private int GetIndentEnd_InheritedValue()
		{
			if (GetStartOrEndIndentApplies())
			{
				return GetIndentEnd();
			}
			// The held end-indent is resolved as a length through getMps.
			if (HasProperty(PropertyIDs.END_INDENT))
			{
				return get(PropertyIDs.END_INDENT).getMps(this);
			}
			if (this is AReferenceArea)
			{
				return 0;
			}
			if (this is FOFlow)
			{
				return 0;
			}

			if (m_parent != null)
			{
				return m_parent.GetIndentEnd_InheritedValue();
			}

			return 0;
		}


		/// <summary>
		/// The start-side twin of the end walk with the same stopping rules.
		/// </summary>
		public int GetIndentStart_InheritedValue()
        {

            if (GetStartOrEndIndentApplies())
            {
                return GetIndentStart();
            }

            if (HasProperty(PropertyIDs.START_INDENT))
            {
                return get(PropertyIDs.START_INDENT).getMps(this);
            }
            if (this is AReferenceArea)
            {
                return 0;
            }
            if (this is FOFlow)
            {
                return 0;
            }

            if (m_parent != null)
            {
                return m_parent.GetIndentStart_InheritedValue();
            }

            return 0;
        }

        /// <summary>
        /// Computes the start indent from margin-left, start-indent, border and padding following
        /// the rule SelectRule picks, then lets start_encroachment raise it. Objects that do not
        /// compute their own indent return the inherited value.
        /// </summary>
        public int GetIndentStart()
        {
            if (!GetStartOrEndIndentApplies())
            {
                return GetIndentStart_InheritedValue();
            }


            // The three flags record whether margin-left is on this object, whether it came from a
            // shorthand, and whether start-indent is on this object or inherited.
            bool absolute_property_specified = false;
            bool absolute_shorthand_value_specified = false;
            bool relative_property_specified = false;
            if (GetMarginAppliesToThisElement())
            {
                if (GetHasProperty(PropertyIDs.MARGIN_LEFT_LENGTH_PERCENTAGE))
                {
                    absolute_property_specified = true;
                    Property margin = get(PropertyIDs.MARGIN_LEFT_LENGTH_PERCENTAGE);
                    if (margin.createdByShorthand())
                    {
                        absolute_shorthand_value_specified = true;
                    }
                }
            }

            if (GetStartOrEndIndentApplies())
            {
                if (getPropertyExistsOnThisOrOnSomeParent(PropertyIDs.START_INDENT))
                {
                    relative_property_specified = true;
                }
            }

            FormattingRule apply_start = SelectRule(absolute_property_specified,
                relative_property_specified, absolute_shorthand_value_specified);

            int this_margin = 0;
            int this_border = getBorderStartWidth();
            int this_padding = getPaddingStart();
            if (!m_rc.Settings.AllowPaddingOnRegions && this is FORegion)
            {
                this_padding = 0;
            }
            int ancestor_border = 0;
            int result = 0;
            switch (apply_start)
            {
                // Rule one, for reference areas with a margin: margin, padding and border of this
                // object only.
                case FormattingRule.one:
                    this_margin = get(PropertyIDs.MARGIN_LEFT_LENGTH_PERCENTAGE).getMps(this);
                    result = this_margin + this_padding + this_border;
                    break;
                // Rule two adds the parent's inherited start indent: parent 10000, margin 5000,
                // padding 2000 and border 1000 give 18000.
                case FormattingRule.two:
                    this_margin = get(PropertyIDs.MARGIN_LEFT_LENGTH_PERCENTAGE).getMps(this);
                    ancestor_border = m_parent.GetIndentStart_InheritedValue();
                    result = ancestor_border + this_margin + this_padding + this_border;
                    break;
                // Rule three uses this object's own start-indent, or the parent's inherited value
                // when it has none, without adding border or padding.
                case FormattingRule.three:

                    if (getPropertyExistsOnThis(PropertyIDs.START_INDENT))
                    {
                        result = get(PropertyIDs.START_INDENT).getMps(this);
                    }
                    else
                    {
                        if (m_parent != null)
                        {
                            result = m_parent.GetIndentStart_InheritedValue();
                        }
                    }
                    break;
            }
            // A positive encroachment is a floor, not an addition: with encroachment 20000 and
            // result 18000 the result is 20000.
            if (start_encroachment > 0)
            {
                if (start_encroachment > result)
                {
                    result = start_encroachment;
                }
            }
            return result;
        }

        public int GetIndentEnd()
        {
            // start or end indent only applies to certain kinds of objects
            if (!GetStartOrEndIndentApplies())
            {
                // Objects that do not compute their own indent take the inherited end indent.
                return GetIndentEnd_InheritedValue();
            }

            bool absolute_property_specified = false;
            bool absolute_shorthand_value_specified = false;
            bool relative_property_specified = false;
            if (GetMarginAppliesToThisElement())
            {
                if (GetHasProperty(PropertyIDs.MARGIN_RIGHT_LENGTH_PERCENTAGE))
                {
                    absolute_property_specified = true;
                    Property margin = get(PropertyIDs.MARGIN_RIGHT_LENGTH_PERCENTAGE);
                    if (margin.createdByShorthand())
                    {
                        absolute_shorthand_value_specified = true;
                    }
                }
            }

            // Unlike the start side, this test is not nested inside the applies check, which
            // already returned above for other objects.
            if (getPropertyExistsOnThisOrOnSomeParent(PropertyIDs.END_INDENT))
            {
                relative_property_specified = true;
            }
            FormattingRule apply_end = SelectRule(absolute_property_specified,
                relative_property_specified, absolute_shorthand_value_specified);
            int this_margin = 0;
            int this_border = getBorderWidthEnd();
            int this_padding = getPaddingEnd();
			if (!m_rc.Settings.AllowPaddingOnRegions && this is FORegion)
			{
				this_padding = 0;
			}

			int ancestor_border = 0;

            int result = 0;
            // The same three rules as GetIndentStart, using margin-right and end-indent.
            switch (apply_end)
            {
                case FormattingRule.one:
                    this_margin = get(PropertyIDs.MARGIN_RIGHT_LENGTH_PERCENTAGE).getMps(this);
                    result = this_margin + this_padding + this_border;
                    break;
                case FormattingRule.two:
                    this_margin = get(PropertyIDs.MARGIN_RIGHT_LENGTH_PERCENTAGE).getMps(this);
                    ancestor_border = m_parent.GetIndentEnd_InheritedValue();
                    result = ancestor_border + this_margin + this_padding + this_border;
                    break;
                case FormattingRule.three:
                    if (getPropertyExistsOnThis(PropertyIDs.END_INDENT))
                    {
						result = get(PropertyIDs.END_INDENT).getMps(this);
					}
					else
					{
						result = m_parent.GetIndentEnd_InheritedValue();
					}
					break;
			}
			// end_encroachment is added unconditionally, unlike the start side's floor; an end
			// indent of 6000 with encroachment 3000 becomes 9000.
			result += end_encroachment;
			return result;
		}

		/// <summary>
		/// createProperties strips border and background attributes from objects that return false
		/// here.
		/// </summary>
		public virtual bool getGeneratesAnyAreasOtherThanChildren()
		{
			return true;
		}

		public ExtendedList<object> getPrevailingInlines()
		{
			return m_prevailingInlines;
		}

		public void setHyperlinkInternalDestination(String dest)
		{
			_hyperlink_internal_destination = dest;

		}
		public bool getHyperlinkAlreadyWritten()
		{
			return _hyperlink_has_been_written;
		}

		public void setHyperlinkWritten(bool value)
		{
			_hyperlink_has_been_written = value;
		}

		/// <summary>
		/// Any non-zero link number, including a negated object number, counts as inside a link.
		/// </summary>
		public bool getInsideABasicLink()
		{
			return (_containing_hyperlink_number != 0);
		}

		public void setHyperlinkNumber(long val)
		{
			_containing_hyperlink_number = val;
		}

		public long getHyperlinkNumber()
		{
			return _containing_hyperlink_number;
		}

		
		public string getHyperlinkInternalDestination()
		{
			return _hyperlink_internal_destination;
		}

        public bool getRTL()
        {
	        bool doesRTL = "rl-tb".Equals(get(PropertyIDs.WRITING_MODE).getString(this));
	        return doesRTL;
        }

		/// <summary>
		/// Builds the Borders chain from resolved style, width and colour properties. Styles come
		/// first, split parts drop unretained before and after borders, and sides with style none
		/// get width 0. The method returns early with no borders when every style is none or every
		/// width is 0, and table cells get one node per spanned column.
		/// </summary>
		public void createBordersFromTraits()
		{
			border_style border_top_style = Styles.translate(get(PropertyIDs.BORDER_BEFORE_STYLE).getString(this));
			border_style border_bottom_style = Styles.translate(get(PropertyIDs.BORDER_AFTER_STYLE).getString(this));

			border_style border_left_style = border_style.none;
			border_style border_right_style = border_style.none;

	        bool doesRTL = !getRTL();
			if (doesRTL)
			{
				border_left_style = Styles.translate(get(Ids.BORDER_LEFT_STYLE, PropertyIDs.BORDER_START_STYLE).getString(this));
				border_right_style = Styles.translate(get(Ids.BORDER_RIGHT_STYLE, PropertyIDs.BORDER_END_STYLE).getString(this));
			}
			else
			{
				border_left_style = Styles.translate(get(Ids.BORDER_LEFT_STYLE, PropertyIDs.BORDER_END_STYLE).getString(this));
				border_right_style = Styles.translate(get(Ids.BORDER_RIGHT_STYLE, PropertyIDs.BORDER_START_STYLE).getString(this));
			}

            // Every part except the last loses its after border unless it is retained.
            if (getHasBeenSplit())
            {
                if (!getIsTrailingPart())
                {
                    if (!getRetainAfterBorderOnSplit())
                    {
                        border_bottom_style = constants.border_style.none;
                    }
                }
            }

            // Every part except the first loses its before border unless it is retained.
            if (getHasBeenSplit())
            {
                if (!getIsLeadingPart())
                {
                    if (!getRetainBeforeBorderOnSplit())
                    {
                        border_top_style = constants.border_style.none;
                    }
                }
            }
			if (border_bottom_style == border_style.none && border_top_style == border_style.none
				&& border_left_style == border_style.none && border_right_style == border_style.none)
			{
				// no need to waste resources
				_myborders = null;
                return;
			}

			// 7.7.14 is irrelevant for LEU, which we are since we were sent here
			int width_top = 0;
			// Widths are read only for sides with a visible style, so a width set with style none
			// stays 0.
			int width_bottom = 0;
			int width_left = 0;
			int width_right = 0;

			IbexSettings settings = m_rc.Settings;
			if (border_top_style != border_style.none)
			{
				width_top = get(PropertyIDs.BORDER_BEFORE_WIDTH).getMps(this);
				// A positive width thinner than the settings' minimum is raised to it; with a
				// minimum of 200, a width of 50 becomes 200, while 0 stays 0.
				if (width_top > 0 && width_top < settings.MinimumBorderWidthMilliPts)
				{
					width_top = settings.MinimumBorderWidthMilliPts;
				}
			}
			if (border_bottom_style != border_style.none)
			{
				width_bottom = get(PropertyIDs.BORDER_AFTER_WIDTH).getMps(this);
				if (width_bottom > 0 && width_bottom < settings.MinimumBorderWidthMilliPts)
				{
					width_bottom = settings.MinimumBorderWidthMilliPts;
				}
			}
			if (border_left_style != border_style.none)
			{
				if (doesRTL)
				{
					width_left = get(Ids.BORDER_LEFT_WIDTH, PropertyIDs.BORDER_START_WIDTH).getMps(this);
				}
				else
				{
					width_left = get(Ids.BORDER_LEFT_WIDTH, PropertyIDs.BORDER_END_WIDTH).getMps(this);
				}
				if (width_left > 0 && width_left < settings.MinimumBorderWidthMilliPts)
				{
					width_left = settings.MinimumBorderWidthMilliPts;
				}
			}
			if (border_right_style != border_style.none)
			{
				if (doesRTL)
				{
					width_right = get(Ids.BORDER_RIGHT_WIDTH, PropertyIDs.BORDER_END_WIDTH).getMps(this);
				}
				else
				{
					width_right = get(Ids.BORDER_RIGHT_WIDTH, PropertyIDs.BORDER_START_WIDTH).getMps(this);
				}
				if (width_right > 0 && width_right < settings.MinimumBorderWidthMilliPts)
				{
					width_right = settings.MinimumBorderWidthMilliPts;
				}
			}
			if (width_top == 0 && width_bottom == 0 && width_left == 0 && width_right == 0)
			{
				// no need to waste resources
				_myborders = null;
                return;
			}
			int low_col_num = 0;
			int high_col_num = 0;

			// A table cell gets one node per spanned column, renumbered from zero: a cell covering
			// zero-based columns 2 to 4 yields offsets 0, 1 and 2.
			if (this is FOTableCell)
			{
				FOTableCell ftc = (FOTableCell) this;
				low_col_num = ftc.getColumnNumberLowestZeroBased();
				high_col_num = ftc.getColumnNumberHighestZeroBased();
				if (low_col_num > 0)
				{// the border definitions for body apply up to, but not from, the last header cell
					high_col_num -= low_col_num;
					low_col_num = 0;
				}
			}

			// 7.7.8 - 7.7.12
			// no value on spec for instream-foreign-object.  li's don't have it either, so fall back to parent's colors
			FOColour color_top = get(PropertyIDs.BORDER_BEFORE_COLOR).getColor(this);
			// Colours are resolved once and shared by every node for the cell.
			FOColour color_bottom = get(PropertyIDs.BORDER_AFTER_COLOR).getColor(this);
			FOColour color_left = null;
			FOColour color_right = null;

			if (doesRTL)
			{
				color_left = get(Ids.BORDER_LEFT_COLOR, PropertyIDs.BORDER_START_COLOR).getColor(this);
				color_right = get(Ids.BORDER_RIGHT_COLOR, PropertyIDs.BORDER_END_COLOR).getColor(this);
			}
			else
			{
				color_left = get(Ids.BORDER_LEFT_COLOR, PropertyIDs.BORDER_END_COLOR).getColor(this);
				color_right = get(Ids.BORDER_RIGHT_COLOR, PropertyIDs.BORDER_START_COLOR).getColor(this);
			}

			// Nodes are appended after any chain already present, so this relies on calcTraits
			// running it once per object.
			for (int col_num = low_col_num; col_num <= high_col_num; col_num++)
			{
				// form one border
				Borders b = new Borders();
				b.column_offset = 0;

				b.width_top = width_top;
				b.width_bottom = width_bottom;
				b.width_left = width_left;
				b.width_right = width_right;

                if (doesRTL)
                {
                    b.width_start = width_left;
                    b.width_end = width_right;
                }
                else
                {
                    b.width_end = width_left;
                    b.width_start = width_right;
                }

				b.width_top_uncollapsed = width_top;
				b.width_bottom_uncollapsed = width_bottom;
				b.width_left_uncollapsed = width_left;
				b.width_right_uncollapsed = width_right;
				
				b.style_top = border_top_style;
				b.style_bottom = border_bottom_style;
				b.style_left = border_left_style;
				b.style_right = border_right_style;

				// Colours are stored only for sides with width, leaving the colour null where
				// nothing will be drawn.
				if (b.width_top > 0)
				{
					b.color_top = color_top;
				}
				if (b.width_bottom > 0)
				{
				    b.color_bottom = color_bottom;
				}
				if (b.width_left > 0)
				{
				    b.color_left = color_left;
				}
				if (b.width_right > 0)
				{
				    b.color_right = color_right;
				}

				if (_myborders == null)
				{
					_myborders = b;
				}
				else
				{
					Borders c = _myborders;
					for (; c != null; c = c.next)
					{
						if (c.next == null)
						{
							break;
						}
					}
					// The first node keeps column_offset 0; each later node gets its column number
					// as it is linked at the tail.
					b.column_offset = col_num;
					c.next = b;
				}
			}
		}

		/// <summary>
		/// Returns 1 when span is absent, none or below 1, int.MaxValue for all, and otherwise the
		/// parsed number, so "3" gives 3 and "0" gives 1.
		/// </summary>
		public int getSpan()
		{
			if (!GetHasProperty(PropertyIDs.SPAN))
			{
				return 1;
			}

			String span_attribute = get(PropertyIDs.SPAN).getSpecifiedWithUnits();
			if ("none".Equals(span_attribute))
			{
				return 1;
			}
			if ("all".Equals(span_attribute))
			{
				return int.MaxValue;
			}
			int span = IntHelper.intFromString(span_attribute);
			if (span < 1)
			{
				return 1;
			}
			return span;
		}

		/**
		 * Get the precision of the property where the value is being set from a shorthand.
		 *
		 * XPE does not fall back to an alternative shorthand if they attempt to use a shorthand value
		 * which is inappropriate for that shorthand.  It effectively uses a precision based algorithm
		 * where if a shorthand from a subsequent precision level has been used without the keyword
		 * 'inherit' it uses this in preference to a specified value.
		 *
		 * @param attribute_name
		 * @return
		 */
		private int getPrecisionLevel(String attribute_name)
		{
			// Maps each shorthand name to its precision level; any other name gets the level for
			// values not from a shorthand.
			if ("background".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BACKGROUND;
			}
			if ("background-position".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BACKGROUND_POSITION;
			}
			// borders
			if ("border".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER;
			}
			if ("border-bottom".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_BOTTOM;
			}
			if ("border-top".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_TOP;
			}
			if ("border-left".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_LEFT;
			}
			if ("border-right".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_RIGHT;
			}
			if ("border-style".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_STYLE;
			}
			if ("border-width".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_WIDTH;
			}
			if ("border-color".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_COLOR;
			}
			if ("bleed-width".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BLEED_WIDTH;
			}
			if ("trim-width".Equals(attribute_name))
			{
				return (int) PrecisionLevels.TRIM_WIDTH;
			}
			if ("border-spacing".Equals(attribute_name))
			{
				return (int) PrecisionLevels.BORDER_SPACING;
			}
			if ("font".Equals(attribute_name))
			{
				return (int) PrecisionLevels.FONT;
			}
			if ("margin".Equals(attribute_name))
			{
				return (int) PrecisionLevels.MARGIN;
			}
            if ("padding".Equals(attribute_name))
            {
                return (int)PrecisionLevels.PADDING;
            }

			if ("page-break-after".Equals(attribute_name))
			{
				return (int) PrecisionLevels.PAGE_BREAK_AFTER;
			}
			if ("page-break-before".Equals(attribute_name))
			{
				return (int) PrecisionLevels.PAGE_BREAK_BEFORE;
			}
			if ("page-break-inside".Equals(attribute_name))
			{
				return (int) PrecisionLevels.PAGE_BREAK_INSIDE;
			}
			if ("position".Equals(attribute_name))
			{
				return (int) PrecisionLevels.POSITION;
			}
			if ("size".Equals(attribute_name))
			{
				return (int) PrecisionLevels.SIZE;
			}
			if ("vertical-align".Equals(attribute_name))
			{
				return (int) PrecisionLevels.VERTICAL_ALIGN;
			}
			if ("white-space".Equals(attribute_name))
			{
				return (int) PrecisionLevels.WHITE_SPACE;
			}

			return (int) PrecisionLevels.NOT_FROM_SHORTHAND;
		}

		/**
		 * Decide which rule to apply when arguing about conflicting indent css properties.
		 *
		 * The rules are 7.8.5 p666
		 *
		 *    http://www.w3.org/TR/XSL11/#space-before
		 *
		 *
		 * @param absolute_property_specified
		 * @param relative_property_specified
		 * @param absolute_property_specified_from_shorthand
		 * @return  1,2 or 3
		 */
		private FormattingRule SelectRule(bool absolute_property_specified, bool relative_property_specified,
			bool absolute_property_specified_from_shorthand)
		{
			// 1.  margin-xxx properties inside reference areas do not participate in formation of start or end
			if (absolute_property_specified && (this is AReferenceArea))
			{
				// Rule one applies when a margin is given on a reference area.
				return FormattingRule.one;
			}

			// 2.  margin properties outside reference areas take precendence
			//     over the start-indent and end-indent properties that are inherited from ancestors.
			if (absolute_property_specified && !(this is AReferenceArea))
			{
				// Rule two applies when a margin is given on any other object; with these two
				// returns, every case that reaches the next test has no margin, so the flags
				// checked there do not change the outcome, which is rule three.
				return FormattingRule.two;
			}

			// 3.  start-indent and end-indent on this object take precendence
			//     over margin properties that are inherited from xsl:flow or the region
			if ((!absolute_property_specified || (relative_property_specified && absolute_property_specified_from_shorthand ) ))
			{
				return FormattingRule.three;
			}

			//     cannot have an absolute property without a shorthand which is defining it - it must
			//     be inherited down the tree
			return FormattingRule.three;
		}

		// specifically for above spec
		public void setKeepOnLastChildOfInline(FOInline inline)
		{
			// Copies the inline's keep-with-next onto this object, sharing the instance, when the
			// inline holds one itself.
			if (inline.GetHasProperty(PropertyIDs.KEEP_WITH_NEXT))
			{
				setProperty(PropertyIDs.KEEP_WITH_NEXT, inline.get(PropertyIDs.KEEP_WITH_NEXT));
			}
		}
		
		/**
		 * This allows us to patch in new start/end edges
		 */
		public void generateNewEdges(RenderingContext rc)
		{
			// Rebuilds the leading and trailing edges of an inline-level node from its prevailing
			// inlines, skipping wrappers; objects without prevailing inlines or that are not
			// inline-level are left alone.
			if (ExtendedList<object>.empty(m_prevailingInlines))
			{
				return;
			}
			if (!(this is InlineLevelNode))
			{
				return;
			}
			InlineLevelNode iln = (InlineLevelNode) this;
			// The old edges are cleared first so repeated calls do not accumulate markers.
			iln.leading_edges.clear();
			iln.trailing_edges.clear();

			foreach (FOInline inline in this.m_prevailingInlines)
			{
				if (inline is FOWrapper)
				{
					continue;
				}
				// Edges are created against the containing block-level node, which may differ from
				// the one seen at load time if the tree was restructured.
				BlockLevelNode containing = getContainingBlockLevelNode();
				iln.addLeadingEdge(inline, InlineStartMarker.create(rc, containing, inline));
				iln.addTrailingEdge(inline, InlineEndMarker.create(rc, containing, inline));
			}

		}
		/// <summary>
		/// Takes a snapshot of the inlines open around this inline-level node and records what each
		/// contributes: first-child status, start and end edges and keep properties.
		/// </summary>
		private void setPrevailingInlines(RenderingContext rc, XMLContext context)
		{
			if (!(this is InlineLevelNode))
			{
				return;
			}
			InlineLevelNode iln = (InlineLevelNode) this;
			AreaStack prevailing_inlines = context.getPrevailingInlines();
			// With no open inlines the list stays null, and later checks treat that as empty.
			if (prevailing_inlines.size() == 0)
			{
				return;
			}
			m_prevailingInlines = new ExtendedList<object>(prevailing_inlines.getAsList());
			if (ExtendedList<object>.empty(m_prevailingInlines))
			{
				return;
			}

			BlockLevelNode blockLevelNode = getContainingBlockLevelNode();
			for (int i = 0; i < m_prevailingInlines.size(); i++)
			{
				FOInline inline = (FOInline)m_prevailingInlines.getAt(i);

				// Each inline assigns its first child once; the first node to reach an inline
				// becomes its first child, and the flag on this node stays set for the rest of the
				// loop.
				if (!inline.getFirstChildHasBeenAssigned())
				{
					iln.setFirstChildWeAre(true);
					inline.setFirstChildHasBeenAssigned(true);
				}


				// Edges are created only when this node sits directly in a block or has no parent,
				// since a nested node's parent already carries them.
				if (m_parent == null || m_parent is BlockLevelNode)
				{
					iln.addLeadingEdge(inline, InlineStartMarker.create(rc, blockLevelNode, inline));
					iln.addTrailingEdge(inline, InlineEndMarker.create(rc, blockLevelNode, inline));
				}

				// Keep-with-previous on an inline binds only its first child to what precedes it.
				if (inline.GetHasProperty(PropertyIDs.KEEP_WITH_PREVIOUS))
				{
					if (iln.getFirstChildWeAre())
					{
						setProperty(PropertyIDs.KEEP_WITH_PREVIOUS, inline.get(PropertyIDs.KEEP_WITH_PREVIOUS));
					}
				}
				// set at inline scope && link scope
				if (inline.GetHasProperty(PropertyIDs.KEEP_TOGETHER))
				{
					// Keep-together on an inline becomes keep-with-next on every child and
					// keep-with-previous on every child except the first, which binds the children
					// to each other; with within-line always and three text children, all three
					// keep with the next and the second and third keep with the previous.
					String keep_y = inline.get(PropertyIDs.KEEP_TOGETHER).get(PropertyIDs.KEEP_TOGETHER_WITHIN_LINE).getSpecifiedWithUnits();
					String keep_c = inline.get(PropertyIDs.KEEP_TOGETHER).get(PropertyIDs.KEEP_TOGETHER_WITHIN_COLUMN).getSpecifiedWithUnits();
					String keep_p = inline.get(PropertyIDs.KEEP_TOGETHER).get(PropertyIDs.KEEP_TOGETHER_WITHIN_PAGE).getSpecifiedWithUnits();

					if (!("auto".Equals(keep_y)))
					{
						createCompoundProperty("keep-with-next.within-line", keep_y);
					}
					if (!("auto".Equals(keep_c)))
					{
						createCompoundProperty("keep-with-next.within-column", keep_c);
					}
					if (!("auto".Equals(keep_p)))
					{
						createCompoundProperty("keep-with-next.within-page", keep_p);
					}
					if (!iln.getFirstChildWeAre())
					{
						if (!("auto".Equals(keep_y)))
						{
							createCompoundProperty("keep-with-previous.within-line", keep_y);
						}
						if (!("auto".Equals(keep_c)))
						{
							createCompoundProperty("keep-with-previous.within-column", keep_c);
						}
						if (!("auto".Equals(keep_p)))
						{
							createCompoundProperty("keep-with-previous.within-page", keep_p);
						}
					}
				}
			}
		}

		/// <summary>
		/// Parses reference-orientation as an integer, using 0 when it is absent or unparsable, and
		/// adds 360 until it is non-negative, so -90 gives 270.
		/// </summary>
		public int getReferenceOrientation()
		{
			int result = 0;
			if (GetHasProperty(PropertyIDs.REFERENCE_ORIENTATION))
			{
				String stmp = get(PropertyIDs.REFERENCE_ORIENTATION).getSpecifiedWithUnits();
				try
				{
					result = Convert.ToInt32(stmp);
				}
				catch (Exception)
				{
				}
			}
			while (result < 0)
			{
				result += 360;
			}
			return result;
		}

        /**
         * Is my keep-together to be satisfied either on me or on any of my spawning parents?
         *
         * @param rc
         * @return
         */
        public bool getKeepTogetherOnThisOAnyParent(RenderingContext rc)
        {
            // Like getKeepTogetherInPageOrColumn but without available space: a keep on this
            // object ends the search, otherwise the question is passed to the parent until the
            // root answers false.
            Property keepTogether = get(PropertyIDs.KEEP_TOGETHER);
            Property withinPage = keepTogether.get(PropertyIDs.KEEP_TOGETHER_WITHIN_PAGE);
            Property withinColumn = keepTogether.get(PropertyIDs.KEEP_TOGETHER_WITHIN_COLUMN);
            bool yes = false;
            int keeps_together_percentage = 0;
            // always within column returns true at once, without the region-size check the page
            // case applies.
            if (!withinColumn.getIsAuto(this))
            {
                if ("always".Equals(withinColumn.getString(this)))
                {
                    return true;
                }
                // Any column value other than always is taken as a percentage, which a non-auto
                // page value then replaces.
                keeps_together_percentage = withinColumn.getInteger(this);
            }

            if (!withinPage.getIsAuto(this))
            {
                if ("always".Equals(withinPage.getString(this)))
                {
                    yes = true;
                }
                else
                {
                    keeps_together_percentage = withinPage.getInteger(this);
                }
            }
            if (yes)
            {
                if (getBlockExceedsSizeOfContainingRegion())
                {
                    Logger.getLogger().warning("block-level element at " + getXMLLocation() + " has keep-together='always' or  but is larger than containing region.  Block will be split over multiple pages");
                    return false;
                }
                return true;
            }
            // Any positive percentage counts as a keep here, whatever the available space.
            if (keeps_together_percentage > 0)
            {
                return true;
            }
            if (m_parent == null)
            {
                return false;
            }
            // rc is passed up unchanged; each ancestor applies the same tests to its own resolved
            // keep-together.
            return m_parent.getKeepTogetherOnThisOAnyParent(rc);
        }
    } // end of class ObjectWithAttributes
} // end of namespace
