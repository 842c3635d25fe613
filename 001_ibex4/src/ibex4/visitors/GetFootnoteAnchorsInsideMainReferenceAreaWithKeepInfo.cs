using System;
using System.Linq;
using ibex4.collections;
using ibex4.destinations.pdf;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.logical;
using ibex4.properties;
using ibex4.regions;
using ibex4.renderer;
using ibex4.constants;

namespace ibex4.visitors
{
    /// <summary>
    /// Collects the footnote number of each anchor inside m_mra once. It also gathers the anchors
    /// whose keep-with-body is "always" into the caller's list.
    /// </summary>
    class GetFootnoteAnchorsInsideMainReferenceAreaWithKeepInfo : VisitorWithStack
    {
        MainReferenceArea m_mra;
        RenderingContext m_rc;
        /// <summary>
        /// This is private and only used to de-duplicate numbers, so each visitor instance starts
        /// empty.
        /// </summary>
        ExtendedList<int> m_collection = new ExtendedList<int>();
        ExtendedList<FootnoteAnchor> m_keepTogetherCollection;

        public GetFootnoteAnchorsInsideMainReferenceAreaWithKeepInfo(RenderingContext rc, MainReferenceArea mra, ExtendedList<FootnoteAnchor> keepTogetherCollection)
        {
            m_mra = mra;
            m_rc = rc;
            m_keepTogetherCollection = keepTogetherCollection;
        }

        public override void visit(ObjectWithAttributes target)
        {
            if (target is FootnoteAnchor)
            {
                FootnoteAnchor anchor = (FootnoteAnchor)target;
                int num = anchor.getFootnoteNumber();

                // Only place orphans to draw in regions into MAS orphans which don't exist inside MAS.
                // - We place them in MAS not in the MAS itself because we don't want to stop the MAS solution from
                // unnecessariy fragmenting, which we'd be forced to do if we put orphaned anchors into tables,
                // etc., which is a legitimate place for them to be.
                // - We search for them inside columns not columns themselves because it should be pretty
                // straight forward to guarantee that anchors which are placed in columns are placed wholly,
                // and keeps that code as it was, so no special measures need be taken to do that, or pose a threat to the
                // process in that way.

                if (!m_collection.contains(num))
                {
                    // The first anchor seen with a given number wins. Later anchors with the same
                    // number are neither tested nor added to the keep list, so that list holds no
                    // duplicate numbers.
                    if (TransformationHelper.getElementIsInsideMainReferenceArea(m_mra, target))
                    {
                        m_collection.push_back(num);

                        // The keep list is optional. Passing null collects numbers only.
                        if (m_keepTogetherCollection != null)
                        {
                            Property prop = anchor.get(Ids.IBEX_KEEP_WITH_BODY);
                            // A missing property counts as not kept.
                            if (prop != null)
                            {
                                string val = prop.getString(anchor);
                                if ("always".Equals(val))
                                {
                                    m_keepTogetherCollection.Add(anchor);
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
