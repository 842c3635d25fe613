/*
 * Loads XMP metadata text into an XmlDocument, rewrites its creation, modification and producer
 * entries, and serialises it back out. Calls run in order: setContent, initialiseDOM, any updates
 * or queries, then getContent. If parsing fails the document stays null, and every later method
 * does nothing or returns null or false. Updates and queries also do nothing when the rendering
 * context is null. Missing entries are added inside a new rdf:Description under the first rdf:RDF
 * element.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using ibex4.renderer;
using ibex4.destinations.pdf;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.destinations.pdf.primitives;
using ibex4.collections;
using ibex4.logical;
using ibex4.constants;
using ibex4.utils.helpers;
using ibex4.versioning;

namespace ibex4.utils.metadata
{
    //
    // fetch the metadata xml and update the DOM in .net with it
    // update then with the new document metadata
    // retrieve the updated DOM and return it so it can be written in the .pdf
    //
    class MetadataHelper
    {
	/// <summary>
	/// Raw text, read only by initialiseDOM; changing it has no effect until initialiseDOM runs
	/// again.
	/// </summary>
	private string _content;
	private XmlDocument _xml_doc;
	private RenderingContext _rc;
	public MetadataHelper(RenderingContext rc)
	{
	    _rc = rc;
	}
	public void setContent(string content)
	{
	    _content = content;
	}
	public void initialiseDOM()
	{
	    _xml_doc = new XmlDocument();
	    try
	    {
		_xml_doc.LoadXml(_content);
	    }
	    catch(Exception e)
	    {
		// this is just in case the xml is too mangled
		_xml_doc = null;
		Logger.getLogger().severe("error loading pdf/a xml:" + e.Message);
	    }
	}
	public string getContent()
	{
	    // With no parsed document the result is null, not an empty string.
	    if(_xml_doc == null) return null;
	    StringBuilder sb = new StringBuilder();
	    XmlWriterSettings writerSettings = new XmlWriterSettings();
	    // The output leaves out the XML declaration, and WriteContentTo writes only the document's
	    // child nodes. If writing throws, the error is logged and whatever already reached the
	    // builder is still returned.
	    writerSettings.OmitXmlDeclaration = true;
	    XmlWriter writer = XmlWriter.Create(sb,writerSettings); 
	    try
	    {
		_xml_doc.WriteContentTo(writer);
	    }
	    catch(Exception e)
	    {
		Logger.getLogger().severe("exception in pdf/a xml:" + e.Message);
	    }
	    // Flush moves buffered writer output into the StringBuilder before it is read.
	    writer.Flush();
	    return sb.ToString();
	}

	private XmlElement getRDFRDFElement()
	{
	    if(_rc ==  null || _xml_doc == null) return null;
	    // Only the first rdf:RDF element is used. If there is none, a warning is logged, null is
	    // returned and callers add nothing.
	    XmlNodeList nodes = _xml_doc.GetElementsByTagName("RDF",Namespaces.RDF);
	    if(nodes == null || nodes.Count == 0)
	    {
		Logger.getLogger().warning("could not find <rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">");
		return null;
	    }
	    XmlNode node = nodes[0];
	    if(node.NodeType == XmlNodeType.Element)
	    {
		XmlElement element = (XmlElement)node;
		return element;
	    }
	    return null;
	}
	/// <summary>
	/// Puts zeros in front of the formatted number until it reaches minLen. Text of length 1 with
	/// minLen 2 gets one zero; text at or over minLen gets none, because the count is zero or
	/// negative.
	/// </summary>
	private void appendZeroFilled(StringBuilder buff,int baseval,int minLen)
	{
	    String baseval_str = Convert.ToString(baseval, ByteHelper.NZFormat);
	    int count = minLen - baseval_str.Length;
	    for(int i = 0; i < count; i++)
	    {
		buff.Append("0");
	    }
	    buff.Append(baseval_str);
	}
	/// <summary>
	/// Builds year-month-day "T" hour:minute:second, then a sign and the hour part of the machine's
	/// local offset for that date, followed by ":00". The offset's minutes are not written, so a
	/// +05:30 zone appears as +05:00.
	/// </summary>
	private string convertDate(DateTime date)
	{
	    StringBuilder buff = new StringBuilder();
	    appendZeroFilled(buff,date.Year,4);
	    buff.Append("-");
	    appendZeroFilled(buff,date.Month,2);
	    buff.Append("-");
	    appendZeroFilled(buff,date.Day,2);
	    buff.Append("T");
	    appendZeroFilled(buff,date.Hour,2);
	    buff.Append(":");
	    appendZeroFilled(buff,date.Minute,2);
	    buff.Append(":");
	    appendZeroFilled(buff,date.Second,2);
	    TimeZone localZone = TimeZone.CurrentTimeZone;
	    TimeSpan span = localZone.GetUtcOffset(date);
	    int hours = span.Hours;
	    if(hours < 0)
	    {
		buff.Append("-");
	    }
	    else
	    {
		buff.Append("+");
	    }
	    appendZeroFilled(buff,Math.Abs(hours),2);
	    buff.Append(":00");
	    return buff.ToString();
	}
	/// <summary>
	/// Sets the first matching element's text to the context's creation date-time. If there is no
	/// match, it adds a new rdf:Description holding xmp:element_name under the first rdf:RDF; if
	/// that element is also missing, nothing changes.
	/// </summary>
	private void updateDate(string element_name,string element_uri)
	{
	    if(_rc == null || _xml_doc == null) return;
	    XmlNodeList nodes = _xml_doc.GetElementsByTagName(element_name,element_uri);

	    if(nodes == null || nodes.Count == 0)
	    {
		// query was not successful so we need to create the tag
		XmlElement rdf_of_interest = getRDFRDFElement();
		if(rdf_of_interest != null)
		{
		    XmlElement rdf_desc = _xml_doc.CreateElement("rdf:Description",Namespaces.RDF);
		    addRDFAboutAttribute(rdf_desc);
		    XmlElement new_element = _xml_doc.CreateElement("xmp:" + element_name,Namespaces.XMP);
		    DateTime date_to_print = _rc.getCreationDateTime();
		    new_element.InnerText = convertDate(date_to_print);
		    rdf_desc.AppendChild((XmlNode)new_element);
		    rdf_of_interest.AppendChild((XmlNode)rdf_desc);
		}
	    }
	    else 
	    {

		// Duplicates only produce a warning, and only the first one is rewritten.
		if(nodes.Count > 1)
		{
		    Logger.getLogger().warning("found more than one " + element_name + " nodes");
		}
		XmlNode node = nodes[0];
		if(node.NodeType == XmlNodeType.Element)
		{
		    XmlElement element = (XmlElement)node;
		    DateTime date_to_print = _rc.getCreationDateTime();
		    element.InnerText = convertDate(date_to_print);
		}
	    }
	}
	public void updateCreationDate()
	{
	    updateDate("CreateDate",Namespaces.XMP);
	}
	/// <summary>
	/// Also writes the context's creation date-time, because updateDate always reads
	/// getCreationDateTime.
	/// </summary>
	public void updateModificationDate()
	{
	    updateDate("ModifyDate",Namespaces.XMP);
	}
	/// <summary>
	/// Gives a new Description an rdf:about attribute with no value set; a null container is
	/// ignored.
	/// </summary>
	private void addRDFAboutAttribute(XmlElement container)
	{
	    if(container != null)
	    {
		XmlAttribute rdf_about = _xml_doc.CreateAttribute("rdf","about",Namespaces.RDF);
		container.SetAttributeNode(rdf_about);
	    }
	}
	/// <summary>
	/// Follows the same create-or-replace steps as updateDate, for pdf:Producer, with text from
	/// XVersion.getInfoVersion.
	/// </summary>
	public void updateProducer()
	{
	    if(_rc ==  null || _xml_doc == null) return;
	    XmlNodeList nodes = _xml_doc.GetElementsByTagName("Producer",Namespaces.PDF);
	    if(nodes == null || nodes.Count == 0)
	    {
		// query was not successful so we need to create the tag
		XmlElement rdf_of_interest = getRDFRDFElement();
		if(rdf_of_interest != null)
		{
		    XmlElement rdf_desc = _xml_doc.CreateElement("rdf:Description",Namespaces.RDF);
		    addRDFAboutAttribute(rdf_desc);
		    XmlElement new_element = _xml_doc.CreateElement("pdf:Producer",Namespaces.PDF);
		    new_element.InnerText = XVersion.getInfoVersion();
		    rdf_desc.AppendChild((XmlNode)new_element);
		    rdf_of_interest.AppendChild((XmlNode)rdf_desc);
		}
	    }
	    else 
	    {

		if(nodes.Count > 1)
		{
		    Logger.getLogger().warning("found more than one pdf:Producer nodes");
		}
		XmlNode node = nodes[0];
		if(node.NodeType == XmlNodeType.Element)
		{
		    XmlElement element = (XmlElement)node;
		    element.InnerText = XVersion.getInfoVersion();
		}
	    }
	}
	/// <summary>
	/// Returns true when at least one default-language dc:title alternative exists, whatever its
	/// text. The xml prefix needs no registration because XmlNamespaceManager predefines it.
	/// </summary>
	public bool getTitleIsInXML()
	{
	    if(_rc ==  null || _xml_doc == null) return false;
	    XPathNavigator nav = _xml_doc.CreateNavigator();
	    XmlNamespaceManager xnm = new XmlNamespaceManager(_xml_doc.NameTable);
    	    xnm.AddNamespace("rdf", Namespaces.RDF);
	    xnm.AddNamespace("dc",Namespaces.DC);
	    XPathNodeIterator iter = nav.Select("//dc:title/rdf:Alt/rdf:li[@xml:lang = 'x-default']",xnm);
	    if(iter != null && iter.Count > 0)
	    {
		return true;
	    }
	    return false;
	}
	/// <summary>
	/// Returns true when any dc:creator sequence item exists, regardless of its language or text.
	/// </summary>
	public bool getIsAuthorInXML()
	{
	    if(_rc ==  null || _xml_doc == null) return false;
	    XPathNavigator nav = _xml_doc.CreateNavigator();
	    XmlNamespaceManager xnm = new XmlNamespaceManager(_xml_doc.NameTable);
    	    xnm.AddNamespace("rdf", Namespaces.RDF);
	    xnm.AddNamespace("dc",Namespaces.DC);
	    XPathNodeIterator iter = nav.Select("//dc:creator/rdf:Seq/rdf:li",xnm);
	    if(iter != null && iter.Count > 0)
	    {
		return true;
	    }
	    return false;
	}
	/// <summary>
	/// Same test as for the title, applied to the default-language dc:description alternative.
	/// </summary>
	public bool getSubjectIsInXML()
	{
	    if(_rc ==  null || _xml_doc == null) return false;
	    XPathNavigator nav = _xml_doc.CreateNavigator();
	    XmlNamespaceManager xnm = new XmlNamespaceManager(_xml_doc.NameTable);
    	    xnm.AddNamespace("rdf", Namespaces.RDF);
	    xnm.AddNamespace("dc",Namespaces.DC);
	    XPathNodeIterator iter = nav.Select("//dc:description/rdf:Alt/rdf:li[@xml:lang = 'x-default']",xnm);
	    if(iter != null && iter.Count > 0)
	    {
		return true;
	    }
	    return false;
	}
    }
}
