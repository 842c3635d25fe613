using ibex4.collections;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.interfaces;
using ibex4.logical;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.writers
{
	/// <summary>
	/// Base of the writers of inline-level areas that carry their own background and
	/// borders (inline graphics, inline containers, leaders, words): it writes the
	/// background and the borders of the area at the area's place in its line, and
	/// adds the area to the link annotation of the fo:basic-link it is inside.
	/// </summary>
	internal class WordWithBorderWriter : IDCollector, IPDFWriter
	{
		/// <summary>
		/// Writes the ids, background and borders of an inline-level area; the
		/// subclasses write the area's content between the two.
		/// </summary>
		public virtual void write(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, object obj, bool add_objects, epass_type pass_type)
		{
			InlineLevelNode word = obj as InlineLevelNode;
			if (word == null || adapter == null)
			{
				return;
			}
			collectIdsAndIndexKeys(adapter, stack, tstack, word, add_objects);
			writeBackgroundOnly(adapter, stack, tstack, word, add_objects);
			writeTransformedBorders(adapter, stack, tstack, word, add_objects);
		}

		/// <summary>
		/// Collects the ids and index keys of an inline-level area, but not an id that a word took
		/// from the block above it when it was put on a line: that id is the block's, collected
		/// where the block is written.
		/// </summary>
		public new void collectIdsAndIndexKeys(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, ObjectWithAttributes word, bool add_objects)
		{
			ibex4.properties.Property id = word.get(Ids.ID);
			ObjectWithAttributes above = word.getParent();
			while (above != null && !above.getHasThisInstanceOfAProperty(id))
			{
				above = above.getParent();
			}
			if (above == null)
			{
				base.collectIdsAndIndexKeys(adapter, stack, tstack, word, add_objects);
			}
		}

		/// <summary>
		/// writes the borders in the current transform, which is at the area's corner
		/// </summary>
		public void writeBordersOnly(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		{
			if (word == null || adapter == null)
			{
				return;
			}
			adapter.writeBorders(stack, tstack, word, add_objects);
		}

		/// <summary>
		/// writes the background in the current transform, which is at the area's corner
		/// </summary>
		public void writeBackgroundOnlyNoTransforms(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		{
			if (word == null || adapter == null)
			{
				return;
			}
			adapter.writeBackground(stack, tstack, word, true, add_objects);
		}

		/// <summary>
		/// writes the background after moving from the line to the area's corner
		/// </summary>
		public void writeBackgroundOnly(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		{
			if (word == null || adapter == null)
			{
				return;
			}
			tstack.push(TransformationHelper.makeTransform(tstack, word, word.allocation_offset_left_edge, word.allocation_offset_top_edge));
			writeBackgroundOnlyNoTransforms(adapter, stack, tstack, word, add_objects);
			tstack.pop();
		}

		/// <summary>
		/// writes the borders after moving from the line to the area's corner
		/// </summary>
		protected virtual void writeTransformedBorders(WriterAdapter adapter, AreaStack stack, TransformationStack tstack, InlineLevelNode word, bool add_objects)
		{
			if (word == null || adapter == null)
			{
				return;
			}
			tstack.push(TransformationHelper.makeTransform(tstack, word, word.allocation_offset_left_edge, word.allocation_offset_top_edge));
			writeBordersOnly(adapter, stack, tstack, word, add_objects);
			tstack.pop();
		}

		/// <summary>
		/// Adds an area inside an fo:basic-link to the link's annotation on the current
		/// page; the area gives its own placement records (its place on the page).
		/// </summary>
		public void appendToHyperlink(WriterAdapter adapter, InlineLevelNode word)
		{
			if (word == null || adapter == null || !word.getInsideABasicLink())
			{
				return;
			}
			RenderingContext rc = adapter.getRC();
			Annotation annotation = getOrCreateAnnotation(rc, word);
			if (annotation == null)
			{
				return;
			}
			if (word is WordBase)
			{
				((WordBase)word).generatePlacementRecords(rc, annotation);
			}
		}

		/// <summary>
		/// The annotation of the fo:basic-link that holds the area, on the current
		/// page: a cross reference when the link has an internal destination and no
		/// external one, else a hyperlink. All the areas of one link on one page share
		/// one annotation, whose rectangle covers them all.
		/// </summary>
		protected Annotation getOrCreateAnnotation(RenderingContext rc, ObjectWithAttributes word)
		{
			if (rc == null || word == null || !word.getInsideABasicLink())
			{
				return null;
			}
			LogicalPage page = rc.getLogicalPage();
			if (page == null)
			{
				return null;
			}
			string link_number = word.getHyperlinkNumber().ToString();
			string internal_destination = word.getHyperlinkInternalDestination();
			if (StringHelper.empty(internal_destination))
			{
				internal_destination = getPropertyString(word, Ids.INTERNAL_DESTINATION);
			}
			string external_destination = getPropertyString(word, Ids.EXTERNAL_DESTINATION);

			Annotation annotation;
			if (!StringHelper.empty(internal_destination) && StringHelper.empty(external_destination))
			{
				annotation = page.getOrCreateCrossReference(rc, "internal-destination:" + link_number);
			}
			else
			{
				annotation = page.getOrCreateHyperlink("external-destination:" + link_number);
			}
			if (annotation != null)
			{
				annotation.cachePropertiesOfSourceObject(rc, word);
			}
			return annotation;
		}

		private static string getPropertyString(ObjectWithAttributes o, short id)
		{
			ibex4.properties.Property p = o.get(id);
			if (p == null)
			{
				return null;
			}
			string s = p.getString(o);
			return s == null ? null : s.Trim();
		}
	}
}
