 /*
  * Holds the records made during the font scan and renders the scanned font database as an XSL-FO
  * document for inspection. FontDatabaseEntry describes one font file and its style flags.
  * FontList groups up to four entries for one family: regular, bold, italic and bold-italic.
  * FontDatabaseLister initialises a FontFinder and takes its database. Its WriteListTo then emits
  * a 297 by 210 mm page holding one table per family name, in sorted order and optionally filtered
  * by a substring. For every style present, a table shows the files, the font shorthand, and a
  * sample set in that font.
  */
 using System;
using System.IO;
using System.Runtime.CompilerServices;
using ibex4.fontdatabase;
using ibex4.fonts;
using ibex4.fonts.truetype;
using ibex4.interfaces;
using ibex4.constants;
using ibex4.collections;

namespace ibex4.fontdatabase
{
class FontDatabaseMatchResult
{
  public bool useFakeBold;
  public FontDatabaseEntry entry;
}

/// <summary>
/// Faces of one family by style. Any member can be null, and WriteFontRow writes a row only for
/// those that are set.
/// </summary>
class FontList
{
  public FontDatabaseEntry roman;
  public FontDatabaseEntry bold;
  public FontDatabaseEntry italic;
  public FontDatabaseEntry bolditalic;
}

/// <summary>
/// info on one font. this is prepared during the font scan.
/// </summary>
class FontDatabaseEntry
{
  public string name; // i.e. cmr10 actually the name of the font
  public string callback_identifier; // with rendering engine, not really used
  public string filename;  // the ttf or t1 fontfile
  public string filename_pfm; // for type1 the pfm file

  public bool bold;
  public bool italic_or_oblique;
  public ILogicalFont logical;
  public font_type type;
  /// <summary>
  /// Index of the face inside a TrueType collection. Zero is also the value for a plain font file,
  /// and writeFileNames shows the index only when it is non-zero.
  /// </summary>
  public int truetype_collection_index = 0;
  public byte[] font_data;

  public FontDatabaseEntry() { }

  public FontDatabaseEntry(font_type atype)
  {
    type = atype;
  }
  public FontDatabaseEntry(ILogicalFont logicalFont, font_type atype)
  {
    logical = logicalFont;
    type = atype;
  }
}

public class FontDatabaseLister
{
  FontDatabase m_db;
  TextWriter m_writer;

  /// <summary>
  /// A null finder is replaced with a new FontFinder, and init is called on whichever finder is
  /// used before getDB reads its database.
  /// </summary>
  public FontDatabaseLister(TextWriter writer, FontFinder finder)
  {
    if (finder == null) finder = new FontFinder();
    finder.init();

    m_writer = writer;
    m_db = finder.getDB();
  }

  void Write(string text) { m_writer.WriteLine(text); }

  void Flush() { m_writer.Flush(); }

  /// <summary>
  /// A null pattern lists every family. Otherwise only families whose name contains the pattern are
  /// listed, compared case-sensitively against the name after ampersand escaping. The writer is
  /// flushed once the closing root element has been written.
  /// </summary>
  public void WriteListTo(string pattern)
  {
    Write("<fo:root xmlns:fo=\"http://www.w3.org/1999/XSL/Format\" >");
    Write("  <fo:layout-master-set>");
    Write("     <fo:simple-page-master master-name=\"page\" page-width=\"297mm\" page-height=\"210mm\" >");
    Write("     	<fo:region-body margin=\"0.5in\" region-name=\"body\"/>");
    Write("     </fo:simple-page-master>");
    Write("  </fo:layout-master-set>");
    
    Write("  <fo:page-sequence master-reference=\"page\" font-family=\"'arial unicode ms',arial,'ms mincho',sans-serif\">");

    Write("  <fo:flow flow-name=\"body\">");

    if (pattern != null)
    {
      Write("<fo:block space-before='3mm' space-after='3mm'>fonts matching pattern '" +
			  pattern + "' </fo:block>");
    } else {
      Write("<fo:block space-before='3mm' space-after='3mm'>all available fonts</fo:block>");
    }
    FontDatabase db = m_db;
    // Returns after the heading block when there is no database.
    if (m_db == null) return;

    ExtendedMap<string, FontList> all_fonts = db.getAll();

    // sort the keys, this makes it easy to view missing fonts
    System.Collections.Generic.SortedDictionary<string, FontList> items =
         new System.Collections.Generic.SortedDictionary<string, FontList>();

    foreach(var entry in all_fonts)  
    {
  	  items.Add(entry.Key, entry.Value);
    }

    foreach(var entry in items)
    {
      string name = entry.Key;

      // Only ampersands are escaped before the name is written into the markup. For example, A&B
      // becomes A&amp;B in both the name cell and the font shorthand.
      if (name.IndexOf("&") > -1) 
      {
        name = name.Replace("&", "&amp;");
	 }

      if (pattern == null || (name != null && name.IndexOf(pattern) > -1))
      {
	  var record = entry.Value;

	  // Each matching family becomes its own table. StartTable opens the table and body and writes
	  // the header row, WriteFontRow adds the style rows, and the two closing tags here end it.
	  StartTable(record, name);

	  WriteFontRow(record, name);

	  Write("</fo:table-body>");
	  Write("</fo:table>");
	}
    }

    Write("    </fo:flow>");

    Write("  </fo:page-sequence>");
    Write("</fo:root>");

    Flush();
  }

  /// <summary>
  /// The first cell spans five rows, one header row plus one row per style in FontList, and shows
  /// the family name centred. The other columns are a narrow style label column followed by the
  /// file(s), usage and example columns.
  /// </summary>
  private void StartTable(FontList record, string name)
  {
	Write("<fo:table border='.2pt solid black' space-after='3mm' keep-together='always'>");
	Write("<fo:table-column column-width='15%'/>");
	Write("<fo:table-column column-width='5%'/>");
	Write("<fo:table-column column-width='30%'/>");
	Write("<fo:table-column column-width='25%'/>");
	Write("<fo:table-column column-width='25%'/>");
	Write("<fo:table-body>");
	Write("<fo:table-row keep-together='always'>");
	Write("<fo:table-cell number-rows-spanned='5' display-align='center' padding='3pt'>");
	Write("<fo:block text-align='center' display-align='center'>" + 
		                         name + "<fo:block/>");
	Write("</fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell padding='2pt'>");
	Write("<fo:block></fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>file(s)</fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>usage</fo:block>");
	Write("</fo:table-cell>");

	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>example</fo:block>");
	Write("</fo:table-cell>");

	Write("</fo:table-row>");
  }

  /// <summary>
  /// Writes all file names inside one block. A Type 1 font shows its font file and pfm file
  /// separated by an empty block. A TrueType face from a collection is followed on the next output
  /// line by its index in brackets, for example [2]. A built-in font gets an empty block.
  /// </summary>
  private void writeFileNames(FontDatabaseEntry entry)
  {
	Write("<fo:block>");

    switch (entry.type)
    {
	case font_type.truetype:
	  Write(entry.filename);
	  if (entry.truetype_collection_index != 0)
        {
		Write("[" + entry.truetype_collection_index.ToString() + "]");
		}
      break;
	case font_type.type1:
	  Write(entry.filename + "<fo:block/>" + entry.filename_pfm);
      break;
	case font_type.builtin:
	  // built-in fonts have no files
      break;
    }
	Write("</fo:block>");
  }

  /// <summary>
  /// For each style present, writes one row: the label (r, b, i or bi), the files, the XSL-FO font
  /// shorthand, and a sample block that uses that shorthand as its own font, so it is drawn in the
  /// face itself. Names containing a space are quoted: Times New Roman gives bold 10pt 'Times New
  /// Roman', while arial gives bold 10pt arial.
  /// </summary>
  private void WriteFontRow(FontList record, string name)
  {
	if (record.roman != null)
	{
	string style_prefix = "10pt ";
      if (name.IndexOf(" ") > -1)
	{
	  style_prefix = style_prefix + "'" + name + "'";
	}
	else
	{
		style_prefix += name;
	}

	Write("<fo:table-row keep-together='always'>");
	Write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\">" +
	"<fo:block text-align=\"right\">r</fo:block></fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	writeFileNames(record.roman);
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block font=\"" + style_prefix + "\">" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");

	Write("</fo:table-row>");

	}
	if (record.bold != null)
        {
	Write("<fo:table-row keep-together='always'>");

	string style_prefix = "bold 10pt ";

      if (name.IndexOf(" ") > -1)
	{
	  style_prefix = style_prefix + "'" + name + "'";
	}
	else
	{
		style_prefix += name;
	}
	Write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\">" +
	"<fo:block text-align=\"right\">b</fo:block></fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	writeFileNames(record.bold);
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block font=\"" + style_prefix + "\">" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");
	

	Write("</fo:table-row>");
        }
	if (record.italic != null)
        {
	Write("<fo:table-row keep-together='always'>");



	string style_prefix = "italic 10pt ";

      if (name.IndexOf(" ") > -1)
	{
	  style_prefix = style_prefix + "'" + name + "'";
	}
	else
	{
		style_prefix += name;
	}
	Write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\">" +
	"<fo:block text-align=\"right\">i</fo:block></fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	writeFileNames(record.italic);
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block font=\"" + style_prefix + "\">" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");

	Write("</fo:table-row>");
        }
	if (record.bolditalic != null)
        {
	Write("<fo:table-row keep-together='always'>");

	string style_prefix = "bold italic 10pt ";

      if (name.IndexOf(" ") > -1)
	{
	  style_prefix = style_prefix + "'" + name + "'";
	}
	else
	{
		style_prefix += name;
	}
	Write("<fo:table-cell font=\"italic 9pt times\" padding=\"2pt\">" +
	"<fo:block text-align=\"right\">bi</fo:block></fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	writeFileNames(record.bolditalic);
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block>" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");
	Write("<fo:table-cell border='.2pt solid black' padding='2pt'>");
	Write("<fo:block font=\"" + style_prefix + "\">" + style_prefix + "</fo:block>");
	Write("</fo:table-cell>");

	Write("</fo:table-row>");
        }
  }
}
}
