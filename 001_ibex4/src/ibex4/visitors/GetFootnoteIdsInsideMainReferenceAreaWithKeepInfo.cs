/*
 * Collects footnote anchor ids inside the main reference area like the plain visitor, and also
 * records in a second list which of those anchors carry keep-together-within-line "always". An id
 * enters the keep list only when it is newly added to the main collection, so ids seeded
 * beforehand or met twice never reach it. Formatter1ColFootnotes uses the keep list to penalise
 * splits that leave such anchors without their footnote body.
 */
using System;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
namespace ibex4.visitors
{
	/// <summary>
	/// Summary description for getFootnoteIdsInsideMainReferenceAreaWithKeepInfo.
	/// </summary>
	internal class GetFootnoteIdsInsideMainReferenceAreaWithKeepInfo : VisitorWithStack
	{
		private MainReferenceArea _mra;		
		private RenderingContext m_rc;
		private ExtendedList <int> m_collection;
		private ExtendedList<int> m_keep_together_collection;
		public GetFootnoteIdsInsideMainReferenceAreaWithKeepInfo(RenderingContext rc, MainReferenceArea mra,
			ExtendedList<int> collection, ExtendedList<int> keep_together_collection)
		{
			_mra = mra;
			m_rc = rc;	
			m_collection = collection;
			m_keep_together_collection = keep_together_collection;
		}
		public override void visit(ObjectWithAttributes target)
		{
			if (target is FootnoteAnchor)
			{	
				FootnoteAnchor target_as_footnote_anchor = (FootnoteAnchor)target;
				int id = target_as_footnote_anchor.getFootnoteNumber();
				if (!m_collection.contains(id))
				{	
					if (TransformationHelper.getElementIsInsideMainReferenceArea(_mra, target))
					{
						m_collection.push_back(id);
						// A null keep list is allowed; then only the plain id collection is
						// filled.
						if (m_keep_together_collection != null)
						{
							Property prop = target_as_footnote_anchor.get(PropertyName.KEEP_TOGETHER_WITHIN_LINE);
							if (prop != null)
							{
								String value = prop.getString(target_as_footnote_anchor);
								// Only the exact string "always" counts; a missing property or any
								// other value leaves the id out of the keep list.
								if (value == "always")
								{
									m_keep_together_collection.push_back(id);
								}
							}
						}
					}
				}
			}	
		}		
		public override bool getVisitFormattedElements()
		{
			return true;
		}
		public override bool getVisitInlineContent()
		{
			return true;
		}
	}
}
