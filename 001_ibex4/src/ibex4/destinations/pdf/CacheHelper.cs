/*
 * Writes a laid-out FOLine and its inline nodes to a CachingStream and rebuilds an equivalent line
 * from it later. writeFOLine and readFOLine follow the same fixed sequence: transform, line
 * indents, area geometry, two alignment strings, a node count, and then for each node a type code,
 * area fields, word fields, citation text, leader or marker fields, font handle and letters.
 * Nothing in the stream marks field boundaries, so each write helper and its read partner must
 * stay in exact step. Property maps of leaders and inline markers are not written to the stream;
 * they are appended to the caller's saved_property_maps list, and only their index is stored.
 * getCanBeCached decides beforehand whether a line may take this path.
 */
using FOLine = ibex4.formattingobjects.FOLine;
using FOLeader = ibex4.formattingobjects.inline.FOLeader;
using FOPageNumberCitation = ibex4.formattingobjects.inline.FOPageNumberCitation;
using FOCustomPageNumberCitation_InsertCurrentValue = ibex4.formattingobjects.inline.FOCustomPageNumberCitation_InsertCurrentValue;
using FOPageNumberCitationLast = ibex4.formattingobjects.inline.FOPageNumberCitationLast;
using FOScalingValueCitation = ibex4.formattingobjects.inline.FOScalingValueCitation;
using InlineEndMarker = ibex4.formattingobjects.inline.InlineEndMarker;
using InlineLevelNode = ibex4.formattingobjects.inline.InlineLevelNode;
using InlineMarker = ibex4.formattingobjects.inline.InlineMarker;
using InlineStartMarker = ibex4.formattingobjects.inline.InlineStartMarker;
using Letter = ibex4.formattingobjects.inline.Letter;
using PCDATA_WordBreak = ibex4.formattingobjects.inline.PCDATA_WordBreak;
using PCDATA_LineBreak = ibex4.formattingobjects.inline.PCDATA_LineBreak;
using WordBase = ibex4.formattingobjects.inline.WordBase;
using PCDATA = ibex4.formattingobjects.inline.PCDATA;
using BidiType = ibex4.constants.BidiType;
using ObjectWithAttributes = ibex4.logical.ObjectWithAttributes;
using LogicalPage = ibex4.logical.LogicalPage;
using CachingStream = ibex4.io.CachingStream;
using FOExternalGraphic = ibex4.formattingobjects.inline.FOExternalGraphic;
using FOInlineContainer = ibex4.formattingobjects.inline.FOInlineContainer;
using FootnoteAnchor = ibex4.formattingobjects.inline.FootnoteAnchor;
using FOCustomPageNumberCitation_InsertMaxValue = ibex4.formattingobjects.inline.FOCustomPageNumberCitation_InsertMaxValue;
using ExtendedMap = ibex4.collections.ExtendedMap<short, ibex4.properties.Property>;
using ibex4.formattingobjects;
using ibex4.io;
using ibex4.collections;
using ibex4.properties;

namespace ibex4.destinations.pdf
{
	internal class CacheHelper
	{
		/// <summary>
		/// Node type codes written before each node; readFOLine maps them back to constructors, so
		/// a code's value must not change while cached data written with it is still read.
		/// </summary>
		private const int TYPE_WORDBREAK = 1;
		private const int TYPE_WORD = 2;
		private const int TYPE_CITATION = 3;
		private const int TYPE_CITATION_LAST = 4;
		private const int TYPE_SCALING_VALUE_CITATION = 5;
		private const int TYPE_LEADER = 6;
		private const int TYPE_ALIGNMENT_SPACER = 7;
		private const int TYPE_LINE_BREAK = 8;
		private const int TYPE_CUSTOM_PAGE_NUMBER_CITATION = 9;
		private const int TYPE_INLINE_START_MARKER = 10;
		private const int TYPE_INLINE_END_MARKER = 11;

		/// <summary>
		/// A line is cacheable only if no node is an external graphic, inline container, footnote
		/// anchor or one of the two custom page number citation kinds; an empty line is cacheable.
		/// </summary>
		public static bool getCanBeCached(FOLine line)
		{
			foreach (object o in line)
			{
				if (o is FOExternalGraphic)
				{
					return false;
				}

				if (o is FOInlineContainer)
				{
					return false;
				}

				if (o is FootnoteAnchor)
				{
					return false;
				}

				if (o is FOCustomPageNumberCitation_InsertMaxValue || o is FOCustomPageNumberCitation_InsertCurrentValue)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// These three citation kinds carry an extra string (property 220) in the stream, so
		/// writeWord and readFOLine both test this to keep their layouts aligned.
		/// </summary>
		private static bool getStoreRefId(ObjectWithAttributes word)
		{
			return (word is FOPageNumberCitation) || (word is FOScalingValueCitation) || (word is FOPageNumberCitationLast);
		}

		/// <summary>
		/// Reads the thirteen area values in exactly the order writeAreaFields writes them: twelve
		/// Int32 values, then the rotation as a Single.
		/// </summary>
		public static void readAreaFields(IbexBinaryReader reader, ObjectWithAttributes item)
		{
			item.allocation_offset_top_edge = reader.ReadInt32();
			item.allocation_offset_left_edge = reader.ReadInt32();
			item.allocation_block_progression_dimension = reader.ReadInt32();
			item.allocation_ipd = reader.ReadInt32();
			item.content_block_progression_dimension = reader.ReadInt32();
			item.content_ipd = reader.ReadInt32();
			item.start_encroachment = reader.ReadInt32();
			item.end_encroachment = reader.ReadInt32();
			item.content_offset_top_edge = reader.ReadInt32();
			item.content_offset_left_edge = reader.ReadInt32();
			item.content_origin_offset_x = reader.ReadInt32();
			item.content_origin_offset_y = reader.ReadInt32();
			item.content_rotation_ccw_degrees = reader.ReadSingle();
		}

		/// <summary>
		/// Mirror of readAreaFields; adding, removing or reordering a field here needs the same
		/// change there, or every later value in the stream is misread.
		/// </summary>
		private static void writeAreaFields(IbexBinaryWriter writer, ObjectWithAttributes line)
		{
			writer.WriteInt32(line.allocation_offset_top_edge);
			writer.WriteInt32(line.allocation_offset_left_edge);
			writer.WriteInt32(line.allocation_block_progression_dimension);
			writer.WriteInt32(line.allocation_ipd);
			writer.WriteInt32(line.content_block_progression_dimension);
			writer.WriteInt32(line.content_ipd);
			writer.WriteInt32(line.start_encroachment);
			writer.WriteInt32(line.end_encroachment);
			writer.WriteInt32(line.content_offset_top_edge);
			writer.WriteInt32(line.content_offset_left_edge);
			writer.WriteInt32(line.content_origin_offset_x);
			writer.WriteInt32(line.content_origin_offset_y);
			writer.WriteSingle(line.content_rotation_ccw_degrees);
		}

		/// <summary>
		/// Text indent first, then the block's last-line end indent, the order readLineFields
		/// expects.
		/// </summary>
		private static void writeLineFields(IbexBinaryWriter writer, FOLine line)
		{
			writer.WriteInt32(line.getTextIndent());
			writer.WriteInt32(line.getBlockLastLineEndIndent());
		}

		private static void readLineFields(IbexBinaryReader reader, FOLine line)
		{
			line.setTextIndent(reader.ReadInt32());
			line.setBlockLastLineEndIndent(reader.ReadInt32());
		}

		/// <summary>
		/// Writes the word metrics, then two optional strings, each preceded by an Int32 flag of 0
		/// (absent) or 1 (present) so the reader knows whether a string follows.
		/// </summary>
		private static void writeWordFields(IbexBinaryWriter writer, WordBase word)
		{
			writer.WriteInt32(word.ascender);
			writer.WriteInt32(word.baseline_shift);
			writer.WriteInt32(word.descender);
			writer.WriteInt32(word.half_leading);
			// Font size goes out as a Single and the hyperlink number as an Int32, so any
			// precision beyond those types is lost on the round trip.
			writer.WriteSingle((float)word.getFontSize());
			writer.WriteInt32((int)word.getHyperlinkNumber());
            string destination = word.getHyperlinkInternalDestination();
			if (destination == null)
			{
				writer.WriteInt32(0);
			}
			else
			{
				writer.WriteInt32(1);
				writer.WriteString(word.getHyperlinkInternalDestination());
			}

            // The specified text of property 126 is saved with its units and given back to
            // setProperty on read.
            string fontutf8 = word.get((short)126).getSpecifiedWithUnits();
			if (fontutf8 == null)
			{
                writer.WriteInt32(0);
			}
			else
			{
				writer.WriteInt32(1);
                writer.WriteString(fontutf8);
			}
		}

		/// <summary>
		/// Reads the same sequence writeWordFields writes; a flag of 0 leaves the hyperlink
		/// destination or property 126 untouched on the new word.
		/// </summary>
		private static void readWordFields(IbexBinaryReader reader, WordBase word)
		{
			word.ascender = reader.ReadInt32();
			word.baseline_shift = reader.ReadInt32();
			word.descender = reader.ReadInt32();
			word.half_leading = reader.ReadInt32();
			word.setFontSize(reader.ReadSingle());
			word.setHyperlinkNumber(reader.ReadInt32());
			int found = reader.ReadInt32();
			if (found != 0)
			{
				word.setHyperlinkInternalDestination(reader.ReadString());
			}

			int foundfont = reader.ReadInt32();
			if (foundfont != 0)
			{
				string val = reader.ReadString();
                word.setProperty((short)126, val);
			}
		}

		/// <summary>
		/// Writes the string values of properties 112 and 111 resolved against the line;
		/// readAlignment restores them in the same order.
		/// </summary>
		private static void writeAlignment(IbexBinaryWriter writer, FOLine line)
		{
			string a_str;

			a_str = line.get((short)112).getString(line);
			writer.WriteString(a_str);
			a_str = line.get((short)111).getString(line);
			writer.WriteString(a_str);
		}

		/// <summary>
		/// The strings come back as plain property values, not as the computed values they were
		/// written from.
		/// </summary>
		private static void readAlignment(IbexBinaryReader r, FOLine line)
		{
            line.setProperty((short)112, r.ReadString());
            line.setProperty((short)111, r.ReadString());
		}

		/// <summary>
		/// Serializes one line and all its inline nodes; the same saved_property_maps list, with
		/// the same contents, must be passed to readFOLine later, because leaders and inline
		/// markers store only an index into it.
		/// </summary>
		public static void writeFOLine(CachingStream stream, FOLine line, Transform transform, ExtendedList<ExtendedMap> saved_property_maps)
		{
			IbexBinaryWriter writer = new IbexBinaryWriter(stream);

			writer.writeTransform(transform);
			writeLineFields(writer, line);
			writeAreaFields(writer, line);
			writeAlignment(writer, line);

			// The count is written even when zero, so readFOLine's loop simply runs no times for
			// an empty line.
			int length = line.size();
			writer.WriteInt32(length);
			if (length > 0)
			{
				foreach (InlineLevelNode node in line)
				{
					writeWord(writer, node, saved_property_maps);
				}
			}
		}

		/// <summary>
		/// Reads code point and bidi type first because the Letter constructor needs them, then the
		/// remaining fields in writeLetter's order.
		/// </summary>
		private static Letter readLetter(IbexBinaryReader r)
		{
			int code_point = r.ReadInt32();
			BidiType bidi = (BidiType)r.ReadInt32();

			Letter l = new Letter(code_point, bidi);

			l.alignment = r.ReadInt32();
			l.compression = r.ReadInt32();
            l.glyphIndex = r.ReadInt32();
            l.glyphwidth = r.ReadInt32();
			l.kerning = r.ReadInt32();
			l.diacritic_y_adjust = r.ReadInt32();
			l.letterspacing = r.ReadInt32();
			l.stretch = r.ReadSingle();
			l.font_size = r.ReadSingle();

			return l;
		}

		/// <summary>
		/// Nine Int32 values and two Singles per letter; font_size is narrowed to float.
		/// </summary>
		private static void writeLetter(IbexBinaryWriter bw, Letter letter)
		{
			bw.WriteInt32(letter.code_point);
			bw.WriteInt32((int)letter.bidi_type);
			bw.WriteInt32(letter.alignment);
			bw.WriteInt32(letter.compression);
            bw.WriteInt32(letter.glyphIndex);
            bw.WriteInt32(letter.glyphwidth);
			bw.WriteInt32(letter.kerning);
			bw.WriteInt32(letter.diacritic_y_adjust);
			bw.WriteInt32(letter.letterspacing);
			bw.WriteSingle(letter.stretch);
			bw.WriteSingle((float)letter.font_size);
		}

		/// <summary>
		/// Writes one node. The first matching type test picks the code, and anything unmatched,
		/// plain PCDATA included, is written as TYPE_WORD. The sections that follow depend on the
		/// node's runtime type, and readFOLine applies the same tests to the object it constructs.
		/// </summary>
		private static void writeWord(IbexBinaryWriter writer, InlineLevelNode word, ExtendedList<ExtendedMap> saved_property_maps)
		{
			if (word is PCDATA_WordBreak)
			{
				writer.WriteInt32(TYPE_WORDBREAK);
			}
			else if (word is PCDATA_LineBreak)
			{
				writer.WriteInt32(TYPE_LINE_BREAK);
			}
			else if (word is FOPageNumberCitation)
			{
				writer.WriteInt32(TYPE_CITATION);
			}
			else if (word is FOCustomPageNumberCitation_InsertCurrentValue)
			{
				writer.WriteInt32(TYPE_CUSTOM_PAGE_NUMBER_CITATION);
			}
			else if (word is InlineStartMarker)
			{
				writer.WriteInt32(TYPE_INLINE_START_MARKER);
			}
			else if (word is InlineEndMarker)
			{
				writer.WriteInt32(TYPE_INLINE_END_MARKER);
			}

			else if (word is FOPageNumberCitationLast)
			{
				writer.WriteInt32(TYPE_CITATION_LAST);
			}

			else if (word is FOScalingValueCitation)
			{
				writer.WriteInt32(TYPE_SCALING_VALUE_CITATION);
			}
			else if (word is FOLeader)
			{
				writer.WriteInt32(TYPE_LEADER);
			}
			else
			{
				writer.WriteInt32(TYPE_WORD);
			}


			// Every node gets area fields, whatever its type.
			writeAreaFields(writer, word);

			if (word is WordBase)
			{
				writeWordFields(writer, (WordBase)word);
			}

			// An absent or null property 220 is written as an empty string, so the reader always
			// finds one string here for these citation kinds.
			if (getStoreRefId(word))
			{
				string fontutf8 = "";
				if (word.GetHasProperty(220))
				{
					fontutf8 = word.get((short)220).getSpecifiedWithUnits();
					if (fontutf8 == null)
					{
						fontutf8 = "";
					}
				}

				writer.WriteString(fontutf8);
			}

			// Leaders and both marker kinds move their property maps into saved_property_maps;
			// other node types write nothing in this section.
			if (word is FOLeader)
			{
				writeLeaderFields(writer, (FOLeader)word, saved_property_maps);
			}
			else if (word is InlineStartMarker)
			{
				writeInlineMarkerFields(writer, (InlineMarker)word, saved_property_maps);
			}
			else if (word is InlineEndMarker)
			{
				writeInlineMarkerFields(writer, (InlineMarker)word, saved_property_maps);
			}

			// The font handle is written for every node, before the letter count.
			writer.WriteInt32(word.getFontHandle());

			// The count comes from getLetterCount, but letter records are written only when the
			// node is PCDATA.
			int letterCount = word.getLetterCount();
			writer.WriteInt32(letterCount);
			if (letterCount > 0)
			{
				if (word is PCDATA)
				{
					PCDATA pcdata = (PCDATA)word;

					foreach (Letter letter in pcdata)
					{
						writeLetter(writer, letter);
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds a line written by writeFOLine. For each node the type code selects a fresh
		/// object, and the remaining fields are read in the order writeWord wrote them. The node is
		/// appended to the line before its font handle and letters are filled in.
		/// </summary>
		public static FOLine readFOLine(ibex4.renderer.RenderingContext rc, CachingStream stream, ExtendedList<ExtendedMap> saved_property_maps, Transform transform)
		{
			IbexBinaryReader reader = new IbexBinaryReader(stream);
			FOLine line = new FOLine(rc);

			// The caller's transform object is given to readTransform, mirroring writeTransform in
			// writeFOLine.
			reader.readTransform(transform);
			readLineFields(reader, line);
			readAreaFields(reader, line);
			readAlignment(reader, line);

			int nodeCount = reader.ReadInt32();
			for (int i = 0; i < nodeCount; i++)
			{
				InlineLevelNode word = null;
				// Unknown type codes fall through to the final else and produce a plain PCDATA
				// word, just as TYPE_WORD does.
				int typecode = reader.ReadInt32();
				if (typecode == TYPE_WORD)
				{
					word = new PCDATA(rc, 0, null);
				}
				else if (typecode == TYPE_WORDBREAK)
				{
					word = new PCDATA_WordBreak(rc, 0, null);
				}
				else if (typecode == TYPE_LINE_BREAK)
				{
					word = new PCDATA_LineBreak(rc, 0, null);
				}
				else if (typecode == TYPE_CITATION)
				{
					word = new FOPageNumberCitation(rc);
				}
				else if (typecode == TYPE_CUSTOM_PAGE_NUMBER_CITATION)
				{
					word = new FOCustomPageNumberCitation_InsertCurrentValue(rc);
				}
				else if (typecode == TYPE_CITATION_LAST)
				{
					word = new FOPageNumberCitationLast(rc);
				}
				else if (typecode == TYPE_SCALING_VALUE_CITATION)
				{
					word = new FOScalingValueCitation(rc);
				}
				else if (typecode == TYPE_LEADER)
				{
					word = new FOLeader(rc);
				}
				else if (typecode == TYPE_INLINE_START_MARKER)
				{
					word = new InlineStartMarker(rc, null);
				}
				else if (typecode == TYPE_INLINE_END_MARKER)
				{
					word = new InlineEndMarker(rc, null);
				}
				else
				{
					word = new PCDATA(rc, 0, null);
				}


				// From here the tests run against the newly built object's type, so each class
				// must take the same branches it took when written.
				readAreaFields(reader, word);

				if (word is WordBase)
				{
					readWordFields(reader, (WordBase)word);
				}

				// Restores property 220 for the three citation kinds; an empty string written for
				// a missing value comes back as an empty string property.
				if (getStoreRefId(word))
				{
					string fontutf8 = reader.ReadString();
                    word.setProperty((short)220, fontutf8);
				}

				if (word is FOLeader)
				{
					readLeaderFields(reader, (FOLeader)word, saved_property_maps);
				}
				else if (word is InlineStartMarker)
				{
					readInlineMarkerFields(reader, (InlineMarker)word, saved_property_maps);
				}
				else if (word is InlineEndMarker)
				{
					readInlineMarkerFields(reader, (InlineMarker)word, saved_property_maps);
				}

				line.push_back(word);

				// The handle was written as an Int32 and is narrowed to short here.
				int handle = reader.ReadInt32();
				word.setFontHandle((short)handle);
				int letterCount = reader.ReadInt32();
				// letterCount letter records are always consumed to keep the stream position
				// correct; they are added only to PCDATA nodes.
				for (int letterInstance = 0; letterInstance < letterCount; letterInstance++)
				{
					Letter letter = readLetter(reader);
					if (word is PCDATA)
					{
						PCDATA pcdata = (PCDATA)word;
						pcdata.push_back(letter);
					}
				}
			}
			return line;
		}

		/// <summary>
		/// Stores the leader's property map in saved_property_maps rather than in the stream. Its
		/// index is the list size before the append, so a list holding 4 maps gives index 4, which
		/// then addresses the map just pushed.
		/// </summary>
		private static void writeLeaderFields(IbexBinaryWriter bw, FOLeader leader, ExtendedList<ExtendedMap> saved_property_maps)
		{
			leader.index = saved_property_maps.size();

			bw.WriteInt32(leader._amountOfDeferrementAdjustmentX);
			bw.WriteBool(leader._containingReferenceAreaStartEdgeIsSet);
			bw.WriteInt32(leader.getCalculatedMaxWidth());
			bw.WriteInt32(leader.leading_alignment_offset);
			bw.WriteInt32(leader.index);

			saved_property_maps.push_back(leader.getProperties());
		}

		/// <summary>
		/// Restores the leader fields and, when the stored index falls inside saved_property_maps,
		/// takes the property map saved at that position; an out-of-range index leaves the leader's
		/// properties as the constructor set them.
		/// </summary>
		private static void readLeaderFields(IbexBinaryReader reader, FOLeader leader, ExtendedList<ExtendedMap> saved_property_maps)
		{
			leader._amountOfDeferrementAdjustmentX = reader.ReadInt32();
			leader._containingReferenceAreaStartEdgeIsSet = reader.ReadBoolean();
			leader.setCalculatedMaxWidth(reader.ReadInt32());
			leader.leading_alignment_offset = reader.ReadInt32();
			leader.index = reader.ReadInt32();

			if (leader.index < saved_property_maps.size())
			{
				ExtendedMap prop_map = saved_property_maps.getAt(leader.index);
				leader.setProperties(prop_map);
			}
		}

		/// <summary>
		/// Writes the parent inline id, then the index the marker's property map will occupy in
		/// saved_property_maps, computed before the push so it points at that map.
		/// </summary>
		private static void writeInlineMarkerFields(IbexBinaryWriter bw, InlineMarker ism, ExtendedList<ExtendedMap> saved_property_maps)
		{
			bw.WriteInt32((int)ism.getParentInlineId());
			ism.index = saved_property_maps.size();
			bw.WriteInt32(ism.index);

			saved_property_maps.push_back(ism.getProperties());
		}

		/// <summary>
		/// Reads the parent id and map index; only when the index is in range are the properties
		/// restored and calcBackgroundTraits run on them.
		/// </summary>
		private static void readInlineMarkerFields(IbexBinaryReader reader, InlineMarker ism, ExtendedList<ExtendedMap> saved_property_maps)
		{
			ism.setParentInlineId(reader.ReadInt32());
			ism.index = reader.ReadInt32();

			if (ism.index < saved_property_maps.size())
			{
				ExtendedMap prop_map = saved_property_maps.getAt(ism.index);
				ism.setProperties(prop_map);
				ism.calcBackgroundTraits();
			}
		}
	}
}
