using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using ibex4.constants;
using ibex4.utils;
using ibex4.collections;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.fonts;
using ibex4.destinations.pdf;
using ibex4.destinations;
using ibex4.renderer;

using ibex4.utils.helpers;

namespace ibex4.destinations.pdf.fonts
{
    // /ToUnicode case (7.9.2 p 319)
    internal /*private*/ class ToUnicodeCMap
        : PDFDictionaryWithStream
    {

        public ToUnicodeCMap()
            : base(0)
        {
            //
        }

        /**
     * add a line to the _buf
     */
        public /*private*/ void addLine(String str)
        {
            append(str);
            append(Bytes.CR);
        }

        /**
     * add a line to the _buf
     */
        public /*private*/ void addLine(StringBuilder str)
        {
            append(str.ToString());
            append(Bytes.CR);
        }
        /// <summary>
        /// Upper bound on entries in one beginbfchar block; createContent flushes the pending group
        /// as soon as it holds this many mappings.
        /// </summary>
        const int MAX_MAPPINGS_IN_ONE_GROUP = 100;// per the spec

        /**
     * extract the ranges from the map builder, create the .content field
     */
        public void createContent(RenderingContext rc, Mappings mappings, CMapName name)
        {
            // This must run before the first addLine, because every line below is appended to the
            // stream content.
            initContent();

            addLine("/CIDInit /ProcSet findresource begin");
            addLine("12 dict begin");
            addLine("begincmap");

            addLine("/CIDSystemInfo");
            StringBuilder builder = new StringBuilder();
            builder.Append("<< /Registry (")
                .Append(CMapName._registry)
                .Append(") /Ordering (")
                .Append(name.getOrdering(rc))
                .Append(") /Supplement ")
                .Append(name._supplement)
                .Append(" >> def");

            addLine(builder);

            builder.Length = 0;
            builder.Append("/CMapName /")
                .Append(name.getFullName())
                .Append(" def");

            addLine(builder);

            // A two-byte codespace <0000>-<FFFF> means every source code written in the bfchar
            // entries is a 16-bit value in that range.
            addLine("/CMapType 2 def");
            addLine("1 begincodespacerange");
            addLine("<0000> <FFFF>");
            addLine("endcodespacerange");

            //This syntax is used to associate a destination code with one or more source codes.The format for bfchar is
            //
            //<srcCode> <dstString>
            //
            //where dstString is a string of bytes representing the destination code, which will typically range in value from 0 to 3 and
            //be encoded in UTF-16BE. The length of the destination byte string determines the number of bytes returned from the CMap.
            //For example, using one-byte source codes, a destination string of length 1 specifies a single-byte code mapping; a
            //destination string of length 2 specifies a two-byte code mapping; and so on. For more details, see 7.10, "CMaps.

            /**
       * We'll break up the lines into groups of 100 (actually there is a limit on the number of entries in one set).
       * There's no reason not to do it block by block
       * 
       * Each range must follow the form
       * <$XXXXlow> <$XXXXhigh>
       * -OR-
       * <$XXXXlow> <$XXXXhigh> [<$XXXX> <$XXXX> ... <$XXXX>]
       * 
       * This is to make the most use of Type 9 on embedded fonts.  The font will contain at most 3 sequential bands
       */

            // TIP: ToUnicode system info requirements:
            // https://adobe-type-tools.github.io/font-tech-notes/pdfs/5014.CIDFont_Spec.pdf

            IEnumerator it = mappings.getNewIndexIterator();

            ExtendedList<object> lis = new ExtendedList<object>();
            while (it.MoveNext())
            {
                int index = IntHelper.intFromObject(it.Current);

                Mapping mapping = mappings.getMappingFromNewIndex(index);

                lis.push_back(mapping);

                // Flushing at the limit splits the output, so 250 mappings become blocks of 100,
                // 100 and 50.
                if (lis.Count >= MAX_MAPPINGS_IN_ONE_GROUP)
                {
                    outputBfGroup(lis);

                    lis.clear();
                }
            }

            // This writes the final partial group. With no mappings at all, no bfchar block is
            // written but the CMap is still closed.
            if (lis.Count > 0)
            {
                outputBfGroup(lis);
            }

            // These closing lines pair, in reverse order, with begincmap, "12 dict begin" and the
            // findresource "begin" written at the top.
            addLine("endcmap");
            addLine("CMapName currentdict /CMap defineresource pop");
            addLine("end");
            addLine("end");
        }

        /// <summary>
        /// Empty or null groups write nothing, because an empty "0 beginbfchar" block is never
        /// produced.
        /// </summary>
        protected void outputBfGroup(ExtendedList<object> group)
        {
            if (group == null || group.Count == 0)
            {
                return;
            }

            int count = group.Count;

            StringBuilder builder = new StringBuilder();

            // The count before beginbfchar must equal the number of entry lines written below, so
            // it is taken from the group itself.
            builder.Append(count)
                    .Append(" beginbfchar");

            addLine(builder);

            for (int i = 0; i < count; i++)
            {
                Mapping m = (Mapping)group[i];

                builder.Length = 0;

                // Each entry maps the font's new glyph index (the source code) to its Unicode
                // value (the destination).
                builder.Append("<")
                        .Append(CharUtils.expandcharCode(m.newGlyphIndex))
                        .Append("> <")
                        .Append(CharUtils.expandcharCode(m.unicode))
                        .Append(">");

                addLine(builder);
            }

            addLine("endbfchar");
        }
    }
}
