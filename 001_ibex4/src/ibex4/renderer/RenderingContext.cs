using System;
using System.IO;
using System.Text;
using System.Security;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using ibex4.constants;
using ibex4.destinations;
using ibex4.destinations.pdf;
using ibex4.destinations.pdf.primitives;
using ibex4.destinations.pdf.fonts;
using ibex4.exceptions;
using ibex4.imageloaders;
using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;
using ibex4.formatters;
using ibex4.layout;
using ibex4.logging;
using ibex4.logical;
using ibex4.utils;
using ibex4.utils.helpers;
using ibex4.utils.spaceresolvers;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ibex4.properties;
using ibex4.fonts;
using ibex4.xml;
using ibex4.interfaces;
using ibex4.intermediateformat;
using ibex4.collections;
using ibex4.bidi;
using ibex4.regions;
using ibex4.stackers;
using ibex4.fontdatabase;
using ibex4.indexing;
using ibex4.hyperobjects;
using ibex4.reading.ps;
using ibex4.pathcomponents;
using ibex4.properties.shorthand;
using ibex4.creation;
using ibex4.utils.security;
using ibex4.regularex;

namespace ibex4.renderer {

/// <summary>
///  This provides the logical-to-physical rendering experience over the top of the PDFDocument and the
///  system.
/// </summary>
internal class RenderingContext {
  /// <summary>
  /// Every constructor chains here, so each instance takes the next value of the static _sId
  /// counter as its _id.
  /// </summary>
  public RenderingContext() {
    _id = _sId++;
  }

  /// <summary>
  /// doc.Settings is read here, so doc must be non-null. The creation time is captured once, so
  /// every later getCreationDateTime returns the same value. The factory, segment lists and line
  /// stackers receive this and are built last, after the other fields are assigned.
  /// </summary>
  public RenderingContext(ObjectNumberer on,DocumentBase doc,EncryptorBase enc,Catalog cat,Assembler assembler
    ,FontFactory fontfact,FontFinder finder) : this() {
    m_fontFinder= finder;
    _creation_date_time= DateTime.Now;
    setObjectNumberer(on);
    setEncryptor(enc);
    _assembler= assembler;
    _document= doc;
    m_catalog= cat;
    _fontFactory= fontfact;
    _settings= doc.Settings;
    _factory= new NewFactory(this);
    _segment_list_for_borders= new SegmentListWrapper(this);
    _segment_list_for_backgrounds= new SegmentListWrapper(this);
    m_line_stacker_MaxHeight= new LineStackerMaxHeight(this);
    m_line_stacker_FontHeight= new LineStackerFontHeight(this);
    m_line_stacker_LineHeight= new LineStackerLineHeight(this);
  }

  #region things that don't fit anywhere

  /// <summary>
  /// Filled by GetNextFootnoteSequence only for non-null ids; GetIdForFootnoteNumber reads it back.
  /// </summary>
  public ibex4.collections.ExtendedMap<int,string> footnoteNumberToId = new ibex4.collections.ExtendedMap<int,string>();
  public bool LayoutHasFailed= false;

  /// <summary>
  /// getNextObjectNumber increments before returning, so with this start value the first number it
  /// hands out is 2.
  /// </summary>
  private int _object_counter= 1;
  private StringBuilder _diagnostics= new StringBuilder();
  private ExtendedMap<string,object> _embedded_file_id_to_object_number_map= new ExtendedMap<string,object>();
  private ExtendedMap<object,object> _font_callback_identifiers= new ExtendedMap<object,object>();
  private int _block_elements_written;
  private PathComponentFactory _path_component_factory= new PathComponentFactory();
  private FloatHelper _float_helper_instance= new FloatHelper();
  private bool _markers_are_used= false;
  private Deflater _deflater= new Deflater();
  private RegexWrapperFactory _regex_wrapper_factory= new RegexWrapperFactory();
  private ExtendedMap<object,object> _custom_numbers;
  private bool _custom_numbers_used= false;
  private bool _in_final_bidi_processing= false;
  private bool _using_40_bit_enryptor= true;
  private ExtendedMap<object,object> _font_handle_to_font_map= new ExtendedMap<object,object>();
  /// <summary>
  /// Handles are 1-based: a new font gets the map count plus one. 0 therefore never names a font,
  /// and m_fallbackFontHandle uses it to mean not yet built.
  /// </summary>
  private ExtendedMap<ILogicalFont,int> m_font_object_to_font_handle= new ExtendedMap<ILogicalFont,int>();
  private bool _title_loaded_from_metadata= false;
  private bool _author_loaded_from_metadata= false; 
  private bool _subject_loaded_from_metadata= false; 
  private bool _keywords_loaded_from_metadata= false;
  private DateTime _creation_date_time;
  private bool _using_default_color_profile= false;
  /// <summary>
  /// The default color space /ICCBased[stream] reference is always declared, but only added as color space
  /// for the page if used.
  /// It has to be declared here because of custom VectorGraphics stuff.
 /// </summary>
  private int _colorspace_main_object_number;
  /// <summary>
  /// It has to be declared here because of custom VectorGraphics stuff.
  /// </summary>
  private int _colorspace_stream_object_number;
  private HyperObjectsOverflowChecker _checker= new HyperObjectsOverflowChecker();
  private FormattingResult _last_formatting_result= null;
  /// <summary>
  /// Called every so often to provide feedback on progress
  /// </summary>
  private IProgressCallback _progress_callback= null;
  private IPageNumberFormatCallback _page_number_format_callback= null;
  private IFontCallback _font_callback= null;
  /// <summary>
  /// Starts non-null, and setTemporaryFileManager rejects null, so getTemporaryFileManager never
  /// returns null.
  /// </summary>
  private ITemporaryFileManager _temporary_file_manager= new DefaultTemporaryFileManager();
  private bool _bidi_processing_or_shaping_required= false;
  /// <summary>
  /// this flag is set to true on the first lot of bidi characters that's found
  /// the object is then serialized and deserialized to affect a deep clone
  /// to allow further processing
  /// /// </summary>
  private bool m_bidi_characters_in_document= false;

  private int _change_bar_generation_sequence;
  /// <summary>
  /// this list holds change bar generations. a new generation is created when a
  /// changebar is found. for non-containing changebars, the existing last generation
  /// is cloned and the changebar recorded in the clone; this allows multiple
  /// changebar sets in progress at the same time.
  /// </summary>
  private ExtendedList<object> _change_bar_generations= new ExtendedList<object>();

  /// <summary>
  /// The index of the current page sequence. Initial value is 0.
  /// </summary>
  private int _pageSequenceCounter;
  /// <summary>
  /// Table id to list of fragments
  /// </summary>
  private ExtendedMap<int,ExtendedList<TableFragment>> m_fragmentsByTableIdMap;

  /// <summary>
  /// List of image paths that have been tried to be loaded and failed
  /// </summary>
  private ExtendedMap<object,object> _badImagePaths= new ExtendedMap<object,object>();

  private IbexSettings _settings= null;

  /// <summary>
  /// Footnote numbers start at 101. GetNextFootnoteSequence hands out the current value and then
  /// increments it.
  /// </summary>
  private int m_footnoteNumberSequence= 101; 

  private bool _floatsUsed= false;

  private JavascriptCodeBlock _javascriptCodeBlock;

  #endregion

  #region interface and renderer elements

  private IWebProxy _proxy;

  private ExtendedMap<object,object> _namespace_mappings= new ExtendedMap<object,object>();
  private ExtendedMap<object,object> _foNamespacePrefixes= new ExtendedMap<object,object>();
  private ExtendedMap<object,object> _ibexNamespacePrefixes= new ExtendedMap<object,object>();
  private int _elementCount= 0;
  private FlowRouting _currentFlowRouting= null;
  private PendingFootnoteMap _pendingFootnotesMap= new PendingFootnoteMap();
  private ExtendedMap<FlowRouting,ExtendedList<FOFloat_Before>> m_pending_before_floats_map= new ExtendedMap<FlowRouting,ExtendedList<FOFloat_Before>>();
  private PendingBlockMap _pendingBlockMap= new PendingBlockMap();
  private FOSimplePageMaster _currentSimplePageMaster= null;
  private IntermediateFormatHeader _currentPageSequenceHeader= null;
  private FOPageSequence _currentPageSequence= null;
  private FOLayoutMasterSet _layoutMasterSet= null;
  private Declarations _declarations= null;
  private JavascriptNode _js= null;
  private ExtendedList<object> _embedded_files= new ExtendedList<object>();
  private PropertiesNode _propertiesNode= null;
  private PDFXNode _pdfxNode= null;
  private PDFANode _pdfaNode= null;
  private FOBookmarkTree _bookmarkTree= null;
  private SecurityNode _securityNode= null;
  private ViewerPreferencesNode _viewerPreferencesNode= null;
  private AbstractPageMaster _currentAbstractPageMaster= null;
  private IntermediateFormat _inter= new IntermediateFormat();
  private NewFactory _factory;
  private SegmentListWrapper _segment_list_for_borders;
  private SegmentListWrapper _segment_list_for_backgrounds;
  private ExtendedList<object> _imageList= new ExtendedList<object>();
  private ExtendedMap<object,object> _credentials;
  private ExtendedMap<object,object> _runParameters= new ExtendedMap<object,object>();

  #endregion

  #region needed by PDF generation code

  /// <summary>
  /// There may be multiple images representing one logical image. All images in the list are written.
  /// </summary>
  protected ExtendedMap<object,object> _logical_image_to_xobject_image_or_transparency_group= new ExtendedMap<object,object>();

  /// <summary>
  /// maps just logical fonts to physical fonts, no layout fonts
  /// </summary>
  protected ExtendedMap<object,object> _logicalToPhysicalFontMap= new ExtendedMap<object,object>();

  #endregion

  #region Support for index

  /// <summary>
  /// Index key value to list of AbstractIndexingObjects (index entry, index entry begin and index entry end)
  /// </summary>
  private ExtendedMap<object,object> _index= new ExtendedMap<object,object>();

  // work lists
  private ibex4.formattingobjects.ExtendedList<object> _wrapperList= new ExtendedList<object>();
  private ibex4.formattingobjects.ExtendedList<object> _wordList= new ExtendedList<object>();

  // helpers

  private InlineSpaceResolver2 _inlineSpaceResolver2= new InlineSpaceResolver2();
  private VerticalAlignmentHelperForFOBlock _verticalAlignmentHelperForFOBlock= new VerticalAlignmentHelperForFOBlock();
  private VerticalAlignmentHelperForBlockWithBlockLevelChildren _verticalAlignmentHelperForBlockWithBlockLevelChildren= new VerticalAlignmentHelperForBlockWithBlockLevelChildren();
  private VerticalAlignmentHelperForSubRegion _verticalAlignmentHelperForSubRegion= new VerticalAlignmentHelperForSubRegion();
  private bool _creating_pdf_x_file= false;
  private bool _creating_pdf_a_file= false;
  private PDFXInfo _pdf_x_info= new PDFXInfo();
  private PDFAInfo _pdf_a_info= new PDFAInfo();
  private ShorthandExpanderCache _expanderCache= new ShorthandExpanderCache();
  private ShapingWrapper _shapingWrapper= new ShapingWrapper();
  private AbstractLineStacker m_line_stacker_MaxHeight;
  private AbstractLineStacker m_line_stacker_LineHeight;
  private AbstractLineStacker m_line_stacker_FontHeight;

  private Justifier _justifier= new Justifier();
  private FontParser _fontParser= new FontParser();
  private BidiTypeResolver _bidiTypeResolver= new BidiTypeResolver();
  private ExtendedMap<object,object> _colorProfiles= new ExtendedMap<object,object>();
  private ExtendedMap<object,object> _markers= new ExtendedMap<object,object>();

  public const int DEFAULT_BUFFER_SIZE= 4096;

  private bool _renderDeferredLines;
  private bool _disposing;
  private bool _inAdvance;
  private LogicalPage _currentPage;
  private ExtendedMap<string,int> m_idToFirstPageObjectIsOn= new ExtendedMap<string,int>();
  private ExtendedMap<string,int> _id_to_last_page_object_is_on= new ExtendedMap<string,int>();
  /// <summary>
  /// given an id, return the obno of the containing page-sequence.  container is used
  /// to return the number-format being used by the containing page-sequence.
  /// </summary>
  private ExtendedMap<string,long> _idToContainingPageSequenceObjectNumber= new ExtendedMap<string,long>();
  /// <summary>
  /// maps a page-sequence object number to the number-format attribute on page-number or
  /// page-number-last in the page-sequence body.
  /// </summary>
  private ExtendedMap<long,string> _pageSeqObjectIDToFormat= new ExtendedMap<long,string>();
  private  FontFactory _fontFactory;

  /// <summary>
  /// Static, so the counter is shared by every RenderingContext in the process.
  /// </summary>
  private static long _sId;
  /// <summary>
  /// The two stacks are always pushed and popped together, so each saved stream lines up with its
  /// saved offset.
  /// </summary>
  private Stack _streamStack= new Stack();
  private Stack _offsetStack= new Stack();
  private long _current_offset;
  private Stream _current_stream;

  private EncryptorBase _encryptor;

  private ObjectNumberer _objectNumberer;
  private DocumentBase _document;
  private Catalog m_catalog;
  private Assembler _assembler;
  private Destination _destination;

  private long _id;

  internal FontFinder m_fontFinder;
  private PDFSignatureField _sig;
  private int m_fallbackFontHandle;
  #endregion

  #region needed by PDF generation code

  // 19-1-2011, allows Stream to be used instead of MemoryStream.
  public RenderingContext pushStream(Stream new_stream) {
    // Saves the current stream and its byte offset, then sends writes to new_stream counting from
    // 0. Each pushStream must be paired with a popStream, which restores both, so that getOffset
    // again reports the position in the outer stream.
    _streamStack.Push(_current_stream);
    _offsetStack.Push(_current_offset);
    _current_stream= new_stream; // replacement stream
    _current_offset= 0;
    return this;
  }
  public void popStream() {
    // Stack.Pop throws InvalidOperationException on an empty stack, so calling this without a
    // matching pushStream fails.
    _current_stream= (Stream)_streamStack.Pop();
    _current_offset= (long)_offsetStack.Pop();
  }
  public ObjectNumberer getObjectNumberer() {
    return this._objectNumberer;
  }
  public virtual void setDestinationStream(Stream stream) {
    // Replaces the stream without saving it on the stack and resets the offset to 0. The previous
    // stream is dropped, not restored later by popStream.
    _current_stream= stream;
    _current_offset= 0;
  }

  /// <summary>
  /// renderer initialisation must be done out-of-line at the time that
  /// an assembler is available, well away from the constructor. there
  /// was an issue with the borders manager and the catalog viewer
  /// preferences; it also has something to do with being lazy, as are
  /// all the PDF-related elements. if this call is not made, the PDF
  /// will be broken.
  /// </summary>
  public void initialiseRenderer() {
    this.getDocument().initialiseRenderer();
  }

  
  public RenderingContext setDestination(Destination file) {
    _destination= file;
    return this;
  } // setDestination
  /// <summary>
  /// may be null, if document has no password.
  /// </summary>
  /// <param name="encryptor"></param>
  /// <returns></returns>
  public EncryptorBase setEncryptor(EncryptorBase encryptor) {
    _encryptor= encryptor;
    return _encryptor;
  } // getEncryptor
  private void setObjectNumberer(ObjectNumberer obno) {
    _objectNumberer= obno;
  } // setObjectNumberer
  public RenderingContext write(StringBuilder buff) {
    // Every write path adds the number of bytes written to _current_offset. getOffset is only
    // accurate if all output to _current_stream goes through these methods.
    byte[] b= ByteHelper.getBytes(buff.ToString());
    _current_stream.Write(b,0,b.Length);
    this._current_offset+= b.Length;
    return this;
  } // write
  public RenderingContext write(int i) {
    this._current_offset+= ByteHelper.write(this._current_stream,i);
    return this;
  } // write
  public RenderingContext write(string str) {
    byte[] b= ByteHelper.getBytes(str);
    this._current_stream.Write(b,0,b.Length);
    this._current_offset+= b.Length;
    return this;
  } // write
  // 19-1-2011
  public RenderingContext write(byte[] b) {
    this._current_stream.Write(b,0,b.Length);
    this._current_offset+= b.Length;
    return this;
  } // write

  public RenderingContext write(long n) {
    this._current_offset+= ByteHelper.write(this._current_stream,n);
    return this;
  }
  public RenderingContext write(float n) {
    this._current_offset+= ByteHelper.write(this._current_stream,n);
    return this;
  }

  public RenderingContext write(float n,int decimals) {
    // Rounds before writing: 1.23456 with decimals 2 writes 1.23. Math.Round throws
    // ArgumentOutOfRangeException unless decimals is 0 to 15.
    n= (float)Math.Round(n,decimals);
    this._current_offset+= ByteHelper.write(this._current_stream,n);
    return this;
  }

  public void space() {
    _current_stream.Write(ColorIndependentCodes.SPACE_BYTES,0,ColorIndependentCodes.SPACE_BYTES.Length);
    this._current_offset+= ColorIndependentCodes.SPACE_BYTES.Length;
  }
  public void cr() {
    _current_stream.Write(Bytes.CR,0,Bytes.CR.Length);
    _current_offset+= Bytes.CR.Length;
  }
  public byte[] toArray() {
    // Only a MemoryStream can be read back. For any other stream, and for null, this returns an
    // empty array rather than the bytes written.
    if (_current_stream is MemoryStream) {
      return ((MemoryStream)_current_stream).ToArray();
    }
    return new byte[0];
  } // toArray
  public virtual void terminate() {
    // The document is rendered into the current stream before the flush, so a stream must have
    // been set through setDestinationStream or pushStream.
    this._document.render();
    this._current_stream.Flush();
  } // terminate
  public static string toUnicode(byte[] source) {
    // Writes each byte as two upper-case hex digits, padding a single digit with a leading zero:
    // bytes 0x0A, 0xFF give "0AFF". No character conversion takes place despite the name.
    StringBuilder buffy= new StringBuilder();
    for (int count= 0; count < source.Length; count++) {
      string x= System.Convert.ToString(source[count],16);
      if (x.Length < 2) {
        buffy.Append("0");
      }
      buffy.Append(x.ToUpper());
    }
    return buffy.ToString();
  }
  public void writePotentiallyEncryptedString(PDFObject obj,StringBuilder buff) {
    this.writePotentiallyEncryptedString(obj,buff.ToString());
  }
  public void writePotentiallyEncryptedString(PDFObject obj,string str) {
    byte[] b= ByteHelper.getBytes(str);
    // With an encryptor, the encrypted bytes are written as a hex string between angle brackets,
    // since they can hold any byte value. Without one, the raw bytes go between parentheses as a
    // literal string.
    if (this._encryptor != null) {
      b= this._encryptor.encryptStream(obj,b);
      this.write(Bytes.OPEN_ANGLE);
      this.write(toUnicode(b));
      this.write(Bytes.CLOSE_ANGLE);
    } else {
      this.write(Bytes.OPEN_ROUND);
      this._current_stream.Write(b,0,b.Length);
      // Advanced by hand because the Write above bypasses write(byte[]).
      this._current_offset+= b.Length;
      this.write(Bytes.CLOSE_ROUND);
    }
    return;
  } // writePotentiallyEncryptedString
  public DocumentBase getDocument() {
    return this._document;
  }
  /// <summary>
  /// get the next valid object number in the system.
  /// </summary>
  public int getNext() {
    return this._objectNumberer.getNext();
  } // getNext
  public ibex4.destinations.pdf.Catalog getCatalog() {
    return this.m_catalog;
  }
  public void setCatalog(ibex4.destinations.pdf.Catalog value) {
    this.m_catalog= value;
  }
  public EncryptorBase getEncryptor() {
    return this._encryptor;
  } // getEncryptor
  public void writeStreamPotentiallyEncrypted(PDFObject obj,byte[] bytes) {
    // Only the bytes are written, with no stream/endstream wrapper. When encrypting, the encrypted
    // length, not the input length, is added to the offset.
    if (null != this._encryptor) {
      bytes= this._encryptor.encryptStream(obj,bytes);
    }
    this._current_stream.Write(bytes,0,bytes.Length);
    this._current_offset+= bytes.Length;
  }
  public void startStream() {
    this.write("stream\n");
  }
  public void endStream() {
    this.write("\nendstream\n");
  }

  public void openObject(int number) {
    // Objects opened this way always get generation 0.
    this.openObject(number,0);
  }

  /// <summary>
  /// maybe should used a stringbuilder?
  /// </summary>
  /// <param name="number"></param>
  /// <param name="generation"></param>
  public void openObject(int number,int generation) {
    // Number 12 with generation 0 writes "12 0 obj\n"; with generation 3 it writes "12 3 obj\n".
    StringBuilder buff= new StringBuilder();
    buff.Append(number);
    if (generation == 0) {
      buff.Append(" 0 obj\n");
    } else {
      buff.Append(" ").Append(generation).Append(" obj\n");
    }
    this.write(buff);
  } // openObject

  public void closeObject() {
    this.write("endobj\n");
  } // closeObject

  public void startMap() {
    this.write(Bytes.MAP);
  } // startMap

  public void endMap() {
    this.write(Bytes.END_MAP);
  } // endMap

  public void openSquare() {
    this._current_stream.Write(Bytes.OPEN_SQ,0,Bytes.OPEN_SQ.Length);
    this._current_offset+= Bytes.OPEN_SQ.Length;
  } // openSquare

  public void closeSquare() {
    this._current_stream.Write(Bytes.CLOSE_SQ,0,Bytes.CLOSE_SQ.Length);
    this._current_offset+= Bytes.CLOSE_SQ.Length;
  } // closeSquare

  public Assembler getAssembler() {
    return _assembler;
  }

  public long getOffset() {
    return _current_offset;
  }
  #endregion

  /// <summary>
  /// This method receives a URL (uri-specification) and a formatting object (the one about to be formatted which requires a
  /// pre-cached image), then returns a list of LogicalImage's concerning the
  /// image requested.
  /// The LogicalImage actually contains the decoded data for the image required, so this method may involve several transformations
  /// in the rendering process (based on the destination).
  /// In this specific case, the formatting object is an impl_FOExternalGraphic.
  /// </summary>
  /// <param name="url">The url of the image to retrieve</param>
  /// <param name="containing_fo">The FO that needed the image</param>
  /// <param name="raw_attributes">the property-attributes of the FO that
  /// requested the image, may be null</param>
  /// <returns>A list of logical image objects containing the decoded data</returns>
  public ExtendedList<LogicalImage> getImage(string url,ObjectWithAttributes containing_fo
    ,int dpi,ExtendedMap<string,string> raw_attributes) {
    // A null url yields null, not an empty list, so callers must handle both null and an empty
    // result.
    if (url == null) {
      return null;
    }
    //2015-09-15
    int page= 1;
    if (null != raw_attributes && raw_attributes.ContainsKey("ibex:page")) {
      try {
        page= IntHelper.intFromString(raw_attributes["ibex:page"]);
      }catch (Exception) {
        Logger.getLogger().warning("exception getting page number from ibex:page=\"" + raw_attributes["ibex:page"] + "\"");
      }
    }
    StringBuilder urlpage= new StringBuilder(url);
    urlpage.Append("-page-").Append(page);
    //2015-09-15

    LogicalImage image= _document.getImage(urlpage.ToString(),dpi);
    // A cache hit returns a new one-element list holding only the cached image.
    if (image != null) {
      ExtendedList<LogicalImage> temp_list= new ExtendedList<LogicalImage>();
      temp_list.Add(image);
      return temp_list;
    }
    ImageLoader load= new ImageLoader(100.0f,dpi,raw_attributes);
    ExtendedList<LogicalImage> images= load.load(this,containing_fo,url,page); //2015-09-15
    if (null != images && images.Count > 0) {
      LogicalImage dummy= images.getAt(0);
      dummy.setLogicalName(urlpage.ToString());         //2015-09-15
      dummy.setFileName(urlpage.ToString());            //2015-09-15
      if (null != raw_attributes) {
        // Only the exact string "false" turns interpolation off, and only on the first image.
        if (raw_attributes.ContainsKey("ibex:anti-alias")) {
          string aa= raw_attributes.get("ibex:anti-alias");
          if ("false".Equals(aa)) {
            dummy.setInterpolate(false);
          }
        }
      }//
      // The first image keeps the url-page name. Every later image gets that name with "-smask"
      // appended, so it is stored apart from the first.
      bool first= true;
      foreach (LogicalImage image_to_add in images) {
        if (first) {
          first= false;
        }else {
          image_to_add.setLogicalName(urlpage.ToString() + "-smask");   //2015-09-15
          image_to_add.setFileName(urlpage.ToString() + "-smask");      //2015-09-15
        }
        _document.addLogicalImage(image_to_add,dpi);
      }
    }
    return images;
  } // getImage


  /// <summary>
  /// This method receives svg source as a string
  /// Note that this is only implemented for SVG.  There are no plans to support this with
  /// external images for security reasons.
  /// </summary>
  /// <param name="containing_fo">The FO that needed the image</param>
  /// <param name="url">The url of the image to retrieve, may be a fake url</param>
  /// <param name="svg">The svg source</param>
  /// <returns>A logical image object containing the decoded data</returns>
  public LogicalImage getImage(ObjectWithAttributes containing_fo,string url,string svg,int dpi) {
    // The SVG source is cached under the given url unchanged, with no "-page-N" suffix. A failed
    // load returns null and caches nothing.
    ImageLoader load= new ImageLoader(100.0f,dpi,null);
    LogicalImage image= load.loadSVGFromString(this,containing_fo,url,svg);
    if (null != image) { //2015-09-16
      image.setLogicalName(url);
      image.setFileName(url);
      _document.addLogicalImage(image,dpi);
    }
    return image;
  } // getImage 

  /// <summary>
  /// top level layout manager.  Document may be null if no layout.
  /// </summary>
  /// <returns></returns>
  public eDocumentColorSpace getDocumentColorSpace() {
    // With no document, RGB is assumed.
    if (null == _document) return eDocumentColorSpace.RGB;
    return _document.getDocumentColorSpace();
  }

  public FontFactory getFontFactory() {
    return this._fontFactory;
  }
  private void setFontFactory(FontFactory ff) {
    this._fontFactory= ff;
  } // getFontFactory

  public void saveId(string id,int logicalPageNumber,long objectNumberOfContainingPageSequence) {
    // PDF can have same id on every page, so only retain the first page number that is found
    // for each id.
    if (!this.m_idToFirstPageObjectIsOn.ContainsKey(id)) {
      // The first call for an id fixes its first page and its page-sequence object number; every
      // call moves its last page. Calls for "x" on pages 3, 5, 4 leave first 3 and last 4, because
      // the last call wins rather than the highest page.
      this.m_idToFirstPageObjectIsOn[id]= logicalPageNumber;
      this._id_to_last_page_object_is_on[id]= logicalPageNumber;

      this._idToContainingPageSequenceObjectNumber[id]= objectNumberOfContainingPageSequence;
    } else {
      this._id_to_last_page_object_is_on[id]= logicalPageNumber;
    }

  } // saveId

  public void recordNumberFormatForPageSequence(long pageSequenceObjectID,string format) {
    // Only the first format recorded for a page sequence is kept; later ones for the same sequence
    // are ignored.
    if (this._pageSeqObjectIDToFormat.ContainsKey(pageSequenceObjectID)) {
      return;
    }
    this._pageSeqObjectIDToFormat.Add(pageSequenceObjectID,format);
  } // recordNumberFormatForPageSequence

  public string getNumberFormatForPageSequence(string wordid) {
    // Returns null when the id was never passed to saveId.
    string ret= null;
    if (this._idToContainingPageSequenceObjectNumber.ContainsKey(wordid)) {
      long containingSequenceObjectNumber= (long)this._idToContainingPageSequenceObjectNumber[wordid];
      ret= (string)this._pageSeqObjectIDToFormat[containingSequenceObjectNumber];
    }

    return ret;
  } // getNumberFormatForPageSequence

  public string getNumberFormatForPageSequence(long page_sequence_ono) {
    // Falls back to "1" when no format was recorded for the page sequence.
    string ret= "1";
    if (_pageSeqObjectIDToFormat.ContainsKey(page_sequence_ono)) {
      ret= (string)this._pageSeqObjectIDToFormat[page_sequence_ono];
    }
    return ret;
  } // getNumberFormatForPageSequence

  // wait until document has been laid out until doing
  // the page numbers
  /// <summary>
  /// PDF page number is returned, NOT logical page number.
  /// </summary>
  /// <param name="refid"></param>
  /// <returns></returns>
  public int getFirstPageNumberForId(string refid) {
    int ret;
    // An unknown id yields 0 with a warning instead of an exception.
    if (m_idToFirstPageObjectIsOn.ContainsKey(refid)) {
      ret= IntHelper.intFromObject(m_idToFirstPageObjectIsOn[refid]);
    } else {
      Logger.getLogger().warning("Cannot find a page number for page-number-citation with ref-id = \"" + refid + "\"");
      ret= 0;
    }
    return ret;
  } // getPage

  // wait until document has been laid out until doing
  // the page numbers
  /// <summary>
  /// PDF page number is returned, NOT logical page number.
  /// </summary>
  /// <param name="refid"></param>
  /// <returns></returns>
  public int getLastPageNumberForId(string refid) {
    int ret;
    // An unknown id yields 0 with a warning, as for the first page.
    if (this._id_to_last_page_object_is_on.ContainsKey(refid)) {
      ret= IntHelper.intFromObject(this._id_to_last_page_object_is_on[refid]);
    } else {
      Logger.getLogger().warning("Cannot find a page number for page-number-citation-last with ref-id = \"" + refid + "\"");
      ret= 0;
    }
    return ret;
  } // getPage

   public bool getRenderDeferredLines() {
     return this._renderDeferredLines;
   }

   /// <summary>
   /// Some code may need to know whether the system is
   /// in the process of disposing the render (or not).
   /// </summary>
   public bool getDisposing() {
     return _disposing;
   }

   /// <summary>
   /// This determines whether the renderer is currently operating under
   /// FORender.advance(...).
   /// </summary>
   public bool getInAdvanceCall() {
     return _inAdvance;
   }

   public RenderingContext setInAdvanceCall(bool val) {
     _inAdvance= val;
     return this;
   }

  public void setDisposing(bool value) {
    this._disposing= value;
  } // setDisposing

   public void setRenderDeferredLines(bool b) {
     this._renderDeferredLines= b;
   } // setRenderDeferredLines

   /// <summary>
   /// after this operation the list of objects will be empty, and
   /// can be filled by the caller with expectation that it will have
   /// been cleared properly.
   /// </summary>
   /// <returns></returns>
   public SegmentListWrapper getBlockToHoldBordersCleared() {
     // Returns the shared instance itself, so the next call clears whatever the previous caller
     // filled. Its contents must be used before the list is requested again. The same holds for
     // the background and image lists.
     _segment_list_for_borders.clear();
     return _segment_list_for_borders;
   }

   /// <summary>
   /// after this operation the list of objects will be empty, and
   /// can be filled by the caller with expectation that it will have
   /// been cleared properly.
   /// </summary>
   /// <returns></returns>
   public SegmentListWrapper getBlockToHoldBackgroundsCleared() {
     _segment_list_for_backgrounds.clear();
     return _segment_list_for_backgrounds;
   }

   /// <summary>
   /// after this operation the list of objects will be empty, and
   /// can be filled by the caller with expectation that it will have
   /// been cleared properly.
   /// </summary>
   /// <returns></returns>
   public ExtendedList<object> getImageListCleared() {
     _imageList.clear();
     return _imageList;
   }

   /// <summary>
   /// Only one thread can have a render out, so this won't get confused.
   /// </summary>
   /// <param name="p"></param>
   public void setCurrentPage(LogicalPage p) {
     this._currentPage= p;
   }

   /// <summary>
   /// Only one thread can have a render out, so this won't get confused.
   /// </summary>
   public LogicalPage getLogicalPage() {
     return this._currentPage;
   }

   /// <summary>
   /// almost the same as getLogicalPage().getPageNumberLogical()
   /// </summary>
   public int getPageNumberLogical() {
     // Throws NullReferenceException until setCurrentPage has been called.
     return _currentPage.getPageNumberLogical();
   }

   public bool getLogicalPageNumberIsOdd() {
     // Odd means remainder 1: page 7 gives true, page 8 false.
     bool ret= ((_currentPage.getPageNumberLogical() % 2) == 1);
     return ret;
   }
   public bool onTargetPage() {
     // True only on physical page 1.
     return getPageNumberPhysical() == 1;
   }

   /// <summary>
   /// almost the same as getLogicalPage().getPageNumberPhysical()
   /// </summary>
   public int getPageNumberPhysical() {
     return _currentPage.getPageNumberPhysical();
   }

   public void writePage(LogicalPage page) {
     this._destination.addLogicalPage(page);
   }

   /// <summary>
   /// override this method if any action needs to be taken on this
   /// page prior to disposal.
   /// </summary>
   /// <param name="page"></param>
   public virtual void disposePage(LogicalPage page) {
     page.Dispose();
   }

   #region markers
   /// <summary>
   /// get the first marker that sits on the current page
   /// 
   /// get the one that starts first on the current page if any, otherwise
   /// carry over from a prior page
   /// </summary>
   /// <param name="current_page_no"></param>
   /// <param name="markers_on_prior_pages"></param>
   /// <param name="markers_on_this_page"></param>
   /// <returns></returns>
   private FOMarker getFirstStartingWithinPage(int current_page_no,ExtendedList<object> markers_on_prior_pages
     ,ExtendedList<object> markers_on_this_page) {
     // Prefers the first occurrence on this page whose part is all or head, meaning the marker
     // starts here. Failing that, it takes the first occurrence on this page, then the most recent
     // one carried over from earlier pages.
     foreach (Occurrence occurrence in markers_on_this_page) {
       if (ePart.all == occurrence.part || ePart.head == occurrence.part) {
         return occurrence.marker;
       }
     }
     if (!ExtendedList<object>.empty(markers_on_this_page)) {
       Occurrence occurrence= (Occurrence)markers_on_this_page.first();
       return occurrence.marker;
     } else if (!ExtendedList<object>.empty(markers_on_prior_pages)) {
       Occurrence occurrence= (Occurrence)markers_on_prior_pages.last();
       return occurrence.marker;
     }
     return null;
   } // getFirstStartingWithinPage

   /// <summary>
   /// get the first one on this page, if not on this page get the last one from
   /// a prior page.  used with boundary="document".
   /// </summary>
   /// <param name="current_page_no"></param>
   /// <param name="markers_on_prior_pages"></param>
   /// <param name="markers_on_this_page"></param>
   /// <returns></returns>
   private FOMarker getFirstIncludingCarryover(int current_page_no,ExtendedList<object> markers_on_prior_pages
     ,ExtendedList<object> markers_on_this_page) {
     // Ignores part entirely: the first occurrence on this page wins, otherwise the most recent
     // from prior pages.
     if (!ExtendedList<object>.empty(markers_on_this_page)) {
       Occurrence occurrence= (Occurrence)markers_on_this_page.first();
       return occurrence.marker;
     } else if (!ExtendedList<object>.empty(markers_on_prior_pages)) {
       Occurrence occurrence= (Occurrence)markers_on_prior_pages.last();
       return occurrence.marker;
     }
     return null;
   } // getFirstIncludingCarryover

   /// <summary>
   /// get the last one that starts on this page, if non then get the
   /// last one from the prior pages.  used with boundary="document".
   /// </summary>
   /// <param name="current_page_no"></param>
   /// <param name="markers_on_prior_pages"></param>
   /// <param name="markers_on_this_page"></param>
   /// <returns></returns>
   private FOMarker getLastStartingWithinPage(int current_page_no,ExtendedList<object> markers_on_prior_pages
     ,ExtendedList<object> markers_on_this_page) {
     // Scans this page from the end for an occurrence whose part is all or head, then falls back
     // like the other selectors.
     foreach (Occurrence occurrence in markers_on_this_page.reversed()) {
       if (ePart.all == occurrence.part || ePart.head == occurrence.part) {
         return occurrence.marker;
       }
     }
     if (!ExtendedList<object>.empty(markers_on_this_page)) {
       Occurrence occurrence= (Occurrence)markers_on_this_page.last();
       return occurrence.marker;
     } else if (!ExtendedList<object>.empty(markers_on_prior_pages)) {
       Occurrence occurrence= (Occurrence)markers_on_prior_pages.last();
       return occurrence.marker;
     }
     return null;
   } // getLastStartingWithinPage

   /// <summary>
   /// get the last one that ends on this page, if non then get the
   /// last one from the prior pages.  used with boundary="document".
   /// </summary>
   /// <param name="current_page_no"></param>
   /// <param name="markers_on_prior_pages"></param>
   /// <param name="markers_on_this_page"></param>
   /// <returns></returns>
   private FOMarker getLastEndingWithinPage(int current_page_no,ExtendedList<object> markers_on_prior_pages
     ,ExtendedList<object> markers_on_this_page) {
     // Same as getLastStartingWithinPage, except the part must be all or tail, meaning the marker
     // ends on this page.
     foreach (Occurrence occurrence in markers_on_this_page.reversed()) {
       if (ePart.all == occurrence.part || ePart.tail == occurrence.part) {
         return occurrence.marker;
       }
     }
     if (!ExtendedList<object>.empty(markers_on_this_page)) {
       Occurrence occurrence= (Occurrence)markers_on_this_page.last();
       return occurrence.marker;
     } else if (!ExtendedList<object>.empty(markers_on_prior_pages)) {
       Occurrence occurrence= (Occurrence)markers_on_prior_pages.last();
       return occurrence.marker;
     }
     return null;
   } // getLastEndingWithinPage

   /// <summary>
   /// return the marker that should be placed on the given page given
   /// the id, position, and boundary.
   /// </summary>
   /// <param name="id"></param>
   /// <param name="position"></param>
   /// <param name="current_page_no"></param>
   /// <param name="boundary"></param>
   /// <param name="page_sequence_object_number"></param>
   /// <returns></returns>
   public FOMarker getMarker(string id,string position,int current_page_no,string boundary,long page_sequence_object_number) {
     if (ExtendedMap<object,object>.empty(_markers)) {
       return null;
     }
     // id is the marker class name, as keyed by addMarkerOccurrence.
     ExtendedList<object> list= (ExtendedList<object>)_markers[id];
     if (ExtendedList<object>.empty(list)) {
       return null;
     }
     FOMarker marker= null;
     // Any boundary other than page-sequence, page or document, including null, is treated as page
     // after a warning.
     if (!"page-sequence".Equals(boundary) && !"page".Equals(boundary)) {
       if (!"document".Equals(boundary)) {
         Logger.getLogger().warning("unknown value [" + boundary + "] for retrieve-boundary, using page");
         boundary= "page";
       }
     }
     ExtendedList<object> markers_on_this_page= new ExtendedList<object>();
     ExtendedList<object> markers_on_prior_pages= new ExtendedList<object>();
     // Only markers already placed are considered, so a marker later in the source never appears
     // on an earlier page. Occurrences from other pages are kept as carry-over depending on
     // boundary. For document all are kept; for page, those whose marker reports being on this
     // page; for page-sequence, those in the same page sequence. List order is kept, so last() is
     // the most recently added occurrence.
     foreach (Occurrence occurrence in list) {
       if (occurrence.marker.getHasBeenPlaced()) {   // prevent forwards reference
         if (occurrence.page_number == current_page_no) {
           markers_on_this_page.push_back(occurrence);
         } else {
           if ("document".Equals(boundary)) {
             markers_on_prior_pages.push_back(occurrence);
           } else if ("page".Equals(boundary) && occurrence.marker.getIsOnPage(current_page_no)) {
             markers_on_prior_pages.push_back(occurrence);
           } else if ("page-sequence".Equals(boundary) && page_sequence_object_number == occurrence.marker
             .getContainingPageSequenceObjectNumber()) {
             markers_on_prior_pages.push_back(occurrence);
           }
         }
       }
     }
     // An unrecognised position leaves marker null, so nothing is retrieved.
     if ("first-starting-within-page".Equals(position)) {
       marker= getFirstStartingWithinPage(current_page_no,markers_on_prior_pages,markers_on_this_page);
     } else if ("first-including-carryover".Equals(position)) {
       marker= getFirstIncludingCarryover(current_page_no,markers_on_prior_pages,markers_on_this_page);
     } else if ("last-ending-within-page".Equals(position)) {
       marker= getLastEndingWithinPage(current_page_no,markers_on_prior_pages,markers_on_this_page);
     } else if ("last-starting-within-page".Equals(position)) {
       marker= getLastStartingWithinPage(current_page_no,markers_on_prior_pages,markers_on_this_page);
     }
     if (null != marker) {
       return marker;
     }
     return null;
   } // getMarker
  #endregion marker

   public void addColorProfile(string name,FOColorProfile profile) {
     // Null or empty names and null profiles are ignored. A later profile with the same name
     // replaces the earlier one.
     if (null == name || 0 == name.Length || null == profile) return;
     _colorProfiles[name]= profile;
   }

   public Destination getDestination() {
     return this._destination;
   }
  /// <summary>
  /// Given the id (which can indentify a set of fo:ibex:expanded-property)
  /// containing expansions of a shorthand property,
  /// return an object that implements the IShorthandExpander interface.
  /// Return null on error.
  /// 
  /// The model will be read-only once stored in the cache; each call will get the same
  /// model over and over which should conserve memory. The renderer may not fill a model
  /// factory with additional models.
  /// </summary>
  /// <param name="id"></param>
  /// <returns></returns>
  public ShortHandPropertyExpander getExpander(int id) {
    return this._expanderCache.get(id);
  } // getExpander

  public BidiTypeResolver getBidiTypeResolver() {
    return _bidiTypeResolver;
  } // getBidiTypeResolver

  public FontParser getFontParser() {
    return _fontParser;
  }

  public Justifier getJustifier() {
    return _justifier;
  }
  public AbstractLineStacker getLineStackerMaxHeight() {
    return this.m_line_stacker_MaxHeight;
  }
  public AbstractLineStacker getLineStackerFontHeight() {
    return this.m_line_stacker_FontHeight;
  }

  public AbstractLineStacker getLineStackerLineHeight() {
    return this.m_line_stacker_LineHeight;
  }

  public ShapingWrapper getShapingWrapper() {
    return this._shapingWrapper;
  }

  public int getFallbackFontHandle() {
    // Built once, on first use, from 12pt normal Helvetica and then cached. Testing for 0 works
    // because real handles start at 1.
    if (0 == this.m_fallbackFontHandle) {
      FontFactory ff= this.getDocument().getFontFactory();
      ObjectWithAttributes node= new FOBlock(this);
      node.addProperty(Ids.FONT_FAMILY,this._factory.make(Ids.FONT_FAMILY,"helvetica",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      node.addProperty(Ids.FONT_SIZE,this._factory.make(Ids.FONT_SIZE,"12pt",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      node.addProperty(Ids.FONT_WEIGHT,this._factory.make(Ids.FONT_WEIGHT,"normal",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      node.addProperty(Ids.FONT_STYLE,this._factory.make(Ids.FONT_STYLE,"normal",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      this.m_fallbackFontHandle= this.getFontHandle(node);
    }
    return this.m_fallbackFontHandle;
  }

  public PDFSignatureField getDigitalSignatureField() {
    // Created once, with the same 12pt Helvetica setup. setNumberIfZero assigns an object number
    // only at creation, so later calls return the same numbered field.
    if (null == this._sig) {
      FontFactory ff= this.getDocument().getFontFactory();
      ObjectWithAttributes node= new FOBlock(this);
      node.addProperty(Ids.FONT_FAMILY,this._factory.make(Ids.FONT_FAMILY,"helvetica",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      node.addProperty(Ids.FONT_SIZE,this._factory.make(Ids.FONT_SIZE,"12pt",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      node.addProperty(Ids.FONT_WEIGHT,this._factory.make(Ids.FONT_WEIGHT,"normal",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      node.addProperty(Ids.FONT_STYLE,this._factory.make(Ids.FONT_STYLE,"normal",(int)PrecisionLevels.NOT_FROM_SHORTHAND));
      ILogicalFont lf= ff.getFont(node,-1);
      this._sig= new PDFSignatureField(this,lf);
      this._sig.setNumberIfZero(this);
    }
    return this._sig;
  }

  /// <summary>
  /// 
  /// </summary>
  /// <returns></returns>
  public bool getCreatingPDFXFile() {
    return _creating_pdf_x_file;
  }

  public void setCreatingPDFXFile(bool arg) {
    _creating_pdf_x_file= arg;
  } // setCreatingPDFXFile

  /// <summary>
  /// 
  /// </summary>
  /// <returns></returns>
  public bool getCreatingPDFAFile() {
    return _creating_pdf_a_file;
  }

  public void setCreatingPDFAFile(bool arg) {
    _creating_pdf_a_file= arg;
  } // setCreatingPDFAFile

  public PDFXInfo getPDFXInfo() {
    return _pdf_x_info;
  }

  public PDFAInfo getPDFAInfo() {
    return _pdf_a_info;
  }

  public VerticalAlignmentHelperForFOBlock getVerticalAlignmentHelper(FOBlock item) {
    // The argument only selects the overload; the same shared helper is returned whatever its
    // value.
    return _verticalAlignmentHelperForFOBlock;
  } // getVerticalAlignmentHelperForFOBlock

  public VerticalAlignmentHelperForBlockWithBlockLevelChildren getVerticalAlignmentHelper(BlockWithBlockLevelChildren item) {
    return _verticalAlignmentHelperForBlockWithBlockLevelChildren;
  } // getVerticalAlignmentHelperForBlockWithBlockLevelChildren

  public VerticalAlignmentHelperForSubRegion getVerticalAlignmentHelper(SubRegion item) {
    return _verticalAlignmentHelperForSubRegion;
  } // getVerticalAlignmentHelperForSubRegion

  public InlineSpaceResolver2 getInlineSpaceResolver2() {
    return _inlineSpaceResolver2;
  } // getInlineSpaceResolver2

  public ExtendedList<object> getWordList() {
    // Shared work lists. Every caller gets the same instance, and nothing here clears them.
    return _wordList;
  } // getWordList

  public ExtendedList<object> getWrapperList() {
    return _wrapperList;
  } // getWrapperList

  /// <summary>
  /// always returns an idex entry list, will create one if missing
  /// </summary>
  /// <param name="key"></param>
  /// <returns></returns>
  public ExtendedList<object> getIndexEntriesForIndexKey(string key) {
    // A missing key gets an empty list stored under it. After any lookup, the key is therefore
    // present in _index even if nothing is added.
    ExtendedList<object> rope= (ExtendedList<object>)_index.getObject(key);
    if (null == rope) {
      rope= new ExtendedList<object>();
      _index.Add(key,rope);
    }
    return rope;
  } // getIndexEntriesForIndexKey

  public NamedExtendedGraphicsState createNewGState(int alphaValue,bool stroking) {
    // Null when no catalog has been set.
    if (null != this.m_catalog) {
      return this.m_catalog.createNewGState(this,alphaValue,stroking);
    }
    return null;
  }

  public void setRunParameter(string paramName,string value) {
    _runParameters.Add(paramName,value);
  }

  public string getRunParameter(string paramName) {
    return (string)_runParameters.getObject(paramName);
  }

  public void writeUnwrittenObjects() {
    // Acts only for an FODocument_Implementation that has a renderer; otherwise nothing is
    // written.
    if (_document is FODocument_Implementation) {
      FODocument_Implementation fodoc= (FODocument_Implementation)_document;

      Renderer renderer= fodoc.getRenderer();
      if (null != renderer) {
        renderer.writeUnwrittenObjects(false);
      }
    }
  } // writeUnwrittenObjects

  public void setWebProxy(IWebProxy proxy) {
    this._proxy= proxy;
  } // setWebProxy

  public IWebProxy getWebProxy() {
    return this._proxy;
  } // getWebProxy

  public void addCredentials(string url,string username,string password,string domain) {
    // Null or empty urls are refused with a warning. The map is created on first use.
    if (StringHelper.empty(url)) {
      Logger.getLogger().warning("cannot add credentials for empty or null url");
      return;
    }
    Credentials creds= new Credentials();
    creds.userName= username;
    creds.password= password;
    creds.domain= domain;
    if (null == _credentials) {
      _credentials= new ExtendedMap<object,object>();
    }
    // url may be a fully qualified name, or it may be a prefix.
    _credentials.Add(url,creds);
  } // addCredentials

  /// <summary>
  /// return user credentials for the given URL, if any
  /// </summary>
  /// <param name="url"></param>
  /// <returns></returns>
  public Credentials getCredentials(string url) {
    if (null == _credentials || null == url) {
      return null;
    }
    // The first stored key found that is a prefix of url wins, not the longest matching prefix.
    foreach (KeyValuePair<object,object> entry in _credentials) {
      string key= (string)entry.Key;
      // if the supplied pattern is the start of the given url, then it's a match
      if (null != key && url.StartsWith(key)) {
        return (Credentials)entry.Value;
      } // if
    } // loop
    return null;
  } // getCredentials

  /// <summary>
  /// writes a unicode string. if encryption is required,
  /// the string is encrypted
  /// </summary>
  /// <param name="obj"></param>
  /// <param name="str"></param>
  public void writePotentiallyEncryptedStringAsUnicode(PDFObject obj,StringBuilder str) {
    this.writePotentiallyEncryptedStringAsUnicode(obj,str.ToString());
  }
  public void writePotentiallyEncryptedStringAsUnicode(PDFObject obj,string str) {
    // The UTF-16BE bytes are prefixed with the byte-order mark FE FF before encryption, so the
    // mark is encrypted too. Unencrypted, "A" becomes FE FF 00 41 and is written as <FEFF0041>.
    byte[] unibytes= ByteHelper.getBytesBigEndianUnicode(str);
    byte[] utf16bom= new byte[unibytes.Length + 2];
    Array.Copy(unibytes,0,utf16bom,2,unibytes.Length);
    utf16bom[0]= 0xfe;
    utf16bom[1]= 0xff;
    unibytes= utf16bom;
    if (this._encryptor != null) {
      unibytes= this._encryptor.encryptStream(obj,unibytes);
    }
    this.write(Bytes.OPEN_ANGLE);
    this.write(toUnicode(unibytes));
    this.write(Bytes.CLOSE_ANGLE);
  } // writePotentiallyEncryptedStringAsUnicode

  //=================================

  public ibex4.properties.NewFactory getFactory() {
    return this._factory;
  }

  public ibex4.intermediateformat.IntermediateFormat getIntermediateFormat() {
    return this._inter;
  }

  public void setLayoutMasterSet(FOLayoutMasterSet lms) {
    this._layoutMasterSet= lms;
  } // setLayoutMasterSet

  public FOLayoutMasterSet getLayoutMasterSet() {
    return this._layoutMasterSet;
  } // getLayoutMasterSet
  public void setDeclarations(Declarations lms) {
    this._declarations= lms;
  } // setDeclarations

  public Declarations getDeclarations() {
    return this._declarations;
  } // getDeclarations
  public void setJavascriptNode(JavascriptNode lms) {
    this._js= lms;
  } // setJavascriptNode
  public JavascriptNode getJavascriptNode() {
    return this._js;
  } // getJavascriptNode

  public void setPropertiesNode(PropertiesNode lms) {
    _propertiesNode= lms;
  } // setPropertiesNode

  public PropertiesNode getPropertiesNode() {
    return _propertiesNode;
  } // getPropertiesNode
  public void setSecurityNode(SecurityNode lms) {
    _securityNode= lms;
  } // setSecurityNode

  public SecurityNode getSecurityNode() {
    return _securityNode;
  } // getSecurityNode

  public void setViewerPreferencesNode(ViewerPreferencesNode lms) {
    _viewerPreferencesNode= lms;
  } // setViewerPreferencesNode

  public ViewerPreferencesNode getViewerPreferencesNode() {
    return _viewerPreferencesNode;
  } // getViewerPreferencesNode

  public void setPDFXNode(PDFXNode lms) {
    _pdfxNode= lms;
  } // setPDFXNode

  public PDFXNode getPDFXNode() {
    return _pdfxNode;
  } // getPDFXNode
  public void setPDFANode(PDFANode lms) {
    _pdfaNode= lms;
  } // setPDFANode

  public PDFANode getPDFANode() {
    return _pdfaNode;
  } // getPDFANode
  public void setBookmarkTree(FOBookmarkTree lms) {
    _bookmarkTree= lms;
  } // setBookmarkTree

  public FOBookmarkTree getBookmarkTree() {
    return _bookmarkTree;
  } // getBookmarkTree

  public void setCurrentPageSequenceHeader(IntermediateFormatHeader h) {
    this._currentPageSequenceHeader= h;
  }

  public IntermediateFormatHeader getCurrentPageSequenceHeader() {
    return this._currentPageSequenceHeader;
  }

  /// <summary>
  ///  if there are any pending footnotes on any region, return true
  /// </summary>
  public bool anyPendingFootnotesOnAnyRegion() {
    // Any non-empty list under any flow routing counts. clearPendingFoonotes leaves null values in
    // the map, which are skipped.
    if (null == _pendingFootnotesMap) return false;
    foreach (KeyValuePair<object,object> entry in _pendingFootnotesMap) {
      ExtendedList<FOFootnoteBody> rope= (ExtendedList<FOFootnoteBody>)entry.Value;
      if (!ExtendedList<FOFootnoteBody>.empty(rope)) {
        return true;
      } // empty
    } // loop
    return false;
  } // anyPendingFootnotesOnAnyRegion

  public void clearPendingFoonotes(FlowRouting flowRouting) {
    // Stores null instead of removing the key. getPendingFootnotes then puts a fresh empty list
    // there on its next lookup.
    _pendingFootnotesMap.setObject(flowRouting,null);
  } // clearPendingFoonotes

  /// <summary>
  /// Always returns non-null.
  /// </summary>
  public ExtendedList<FOFootnoteBody> getPendingFootnotes(FlowRouting fr) {
    // The returned list is the stored one, so adding to it records pending footnotes for that
    // routing.
    ExtendedList<FOFootnoteBody> rope= (ExtendedList<FOFootnoteBody>)_pendingFootnotesMap.getObject(fr);
    if (null == rope) {
      rope= new ExtendedList<FOFootnoteBody>();
      _pendingFootnotesMap.setObject(fr,rope);
    }
    return rope;
  } // getPendingFootnotes

  public FlowRouting getCurrentFlowRouting() {
    return _currentFlowRouting;
  } // getCurrentFlowRouting

  public void setCurrentFlowRouting(FlowRouting fr) {
    _currentFlowRouting= fr;
  } // setCurrentFlowRouting

  /// <summary>
  /// Always returns non-null.
  /// </summary>
  public ExtendedList<object> getPendingBlocks(FlowRouting fr) {
    ExtendedList<object> rope= (ExtendedList<object>)_pendingBlockMap.getObject(fr);
    if (null == rope) {
      rope= new ExtendedList<object>();
      _pendingBlockMap.setObject(fr,rope);
    }
    return rope;
  } // getPendingBlocks

  /// <summary>
  /// Only a page-sequence sets this value. The renderer keeps track of the current page sequence.
  /// </summary>
  /// <param name="ps"></param>
  public void setCurrentPageSequence(FOPageSequence ps) {
    _currentPageSequence= ps;
  } // setCurrentPageSequence

  /// <summary>
  /// return the current reader if not null, otherwise return null
  /// </summary>
  public FOPageSequence getCurrentPageSequence() {
    return _currentPageSequence;
  } // getCurrentPageSequence

  /// <summary>
  /// used for huge documents, checks a counter in the renderer to
  /// ensure objects count beneath maximum values.
  /// </summary>
  public int getElementCount() {
    return _elementCount;
  } // getElementCount

  public void incrementElementCount() {
    _elementCount++;
  } // incrementElementCount

  public void addNamespaceMappings(ExtendedMap<string,string> attrs) {
    if (null != attrs) {
      foreach (KeyValuePair<string,string> entry in attrs) {
        // Only keys starting with the XMLNS constant are used; the remainder of the key becomes
        // the prefix.
        string key= (string)entry.Key;
        if (null != key) {
          if (key.StartsWith(XMLConstants.XMLNS)) {
            key= key.Substring(XMLConstants.XMLNS.Length);
            string val= (string)entry.Value;
            addNamespaceMapping(key,val);
          }
        }
      }//
    }
  } // addNamespaceMappings

  public void addNamespaceMapping(string ns,string value) {
    if (null == ns || null == value) {
      return;
    }
    // Every mapping is recorded. The prefix is also flagged as FO or Ibex when its URI equals that
    // namespace. Nothing removes a flag, so a prefix later mapped to another URI keeps the earlier
    // one.
    _namespace_mappings.setString(ns,value);
    if (Namespaces.FO.Equals(value)) {
      _foNamespacePrefixes.setObject(ns,value);
    } else if (Namespaces.IBEX.Equals(value)) {
      _ibexNamespacePrefixes.setObject(ns,value);
    }
  } // addNamespaceMapping

  /// <summary>
  /// do not supply the ':' on the prefix.
  /// </summary>
  /// <param name="prefix"></param>
  /// <returns></returns>
  public bool prefixIsFO(string prefix) {
    return this._foNamespacePrefixes.ContainsKey(prefix);
  }

  public bool prefixIsIbex(string prefix) {
    return this._ibexNamespacePrefixes.ContainsKey(prefix);
  }
  public void setJavascriptCodeBlock(JavascriptCodeBlock code) {
    _javascriptCodeBlock= code;
  } // setJavascriptCodeBlock

  public JavascriptCodeBlock getJavascriptCodeBlock() {
    return _javascriptCodeBlock;
  } // getJavascriptCodeBlock

  /// <summary>
  /// Get flow containing the page master chosen for this sequence.
  /// </summary>
  /// <returns></returns>
  public AbstractFlowOrStaticContent getCurrentFlowOrStaticContent() {
    // Returns null while the assembler is forcing a blank page, and whenever the routing, reader
    // or flow is missing.
    Assembler assembler= getAssembler();
    if (this.getAssembler().getForcingBlankPage()) {
      // this situation will come about when the layout fails
      return null;
    }
    FlowRouting routing= assembler.getCurrentFlowRouting();
    if (null != routing) {
      MultiFlowReader cur_multi_flow_reader= routing.getMultiFlowReader();
      if (null != cur_multi_flow_reader) {
        AbstractFlowOrStaticContent currentFlow= cur_multi_flow_reader.getFlow();
        if (null != currentFlow) {
          return currentFlow;
        }
      }
    }
    return null;
  } // getCurrentFlowOrStaticContent

  public bool getFloatsUsed() {
    return _floatsUsed;
  } // getFloatsUsed

  public void setFloatsUsed(bool used) {
    _floatsUsed= used;
  } // setFloatsUsed

  public int GetNextFootnoteSequence(string id) {
    // wrap if it gets to high
    if (m_footnoteNumberSequence >= Int32.MaxValue) {
      m_footnoteNumberSequence= 0;
    }
    int current= m_footnoteNumberSequence++;
    // can receive a null id
    if (null != id) {
      // A null id still consumes a number but records no entry, so GetIdForFootnoteNumber returns
      // "" for it.
      footnoteNumberToId[current]= id;
    }
    return current;
  }

  public IbexSettings Settings {
    get {
      return this._settings;
    }
  }

  public void setSettings(IbexSettings settings) {
    this._settings= settings;
  } // setSettings

  /// <summary>
  /// Placeholder for client-code to return an integer value indicating the number of levels of
  /// formatting to be performed before each PDF page is committed.
  /// After committment to the PDF page, the PDF page is writted out and then
  /// disposed. Low values use up less memory but force the file to be written
  /// exactly committment is made for pages in the original order. High values use
  /// more memory but allow PDF pages to be written out prior to formatting the
  /// complete document, in an out-of-order sequence chosen by Ibex Impl_FORenderer
  /// internals. The renderer MUST process enough pages in all interactions with
  /// the layout process to flush out complete pages from the formatter blocks. If
  /// this is not done, then the algorithm will fail.
  /// </summary>
  /// <returns></returns>
  public int getMinFormattingDepth() {
    // Always 0 here.
    return 0;
  }

  /// <summary>
  /// Add a path to the known-bad-path list, a list of image paths that have been tried to be
  /// loaded (locally or by URL) that have failed. This prevents the Ibex Impl_FORenderer
  /// from attempting to keep loading the image if the missing image occurs multiple times in
  /// the source document.
  /// </summary>
  /// <param name="path"></param>
  public void addBadImagePath(string path) {
    if (null != path) {
      // Only the key is consulted by getIsKnownBadImagePath; the path is stored as the value too.
      _badImagePaths.Add(path,path);
    }
  }

  /// <summary>
  /// Get whether the specified image path is one that has been tried to be
  /// loaded (locally or by URL) that has failed.
  /// </summary>
  /// <param name="path"></param>
  /// <returns></returns>
  public bool getIsKnownBadImagePath(string path) {
    return _badImagePaths.ContainsKey(path);
  }

  /// <summary>
  /// Get the multi-flow-reader that is currently in effect, or null if not in effect.
  /// </summary>
  /// <returns></returns>
  public MultiFlowReader getCurrentMultiFlowReader() {
    Assembler assembler= this.getAssembler();
    FlowRouting routing= assembler.getCurrentFlowRouting();
    MultiFlowReader cur_multi_flow_reader= routing.getMultiFlowReader();
    return cur_multi_flow_reader;
  } // getCurrentMultiFlowReader

  /// <summary>
  /// Table fragments are in sequence but dangle across page-boundaries; return them here for
  /// an individual multi-flow-reader's complete sequence.
  /// </summary>
  public ExtendedList<object> getTableFragmentsForTableId(int table_id) {
    // Null before any fragment has been added, or for an unknown table id. Otherwise the fragments
    // are returned in a new list typed as object.
    if (null == m_fragmentsByTableIdMap) {
      return null;
    }
    ExtendedList<TableFragment> fragments= m_fragmentsByTableIdMap.getObject(table_id);
    return null == fragments ? null : new ExtendedList<object>(fragments);
  } // getTableFragmentsForTableId

  /// <summary>
  /// Add a table fragment
  /// </summary>
  public void addTableFragment(int table_id,TableFragment fragment) {
    if (null == m_fragmentsByTableIdMap) {
      m_fragmentsByTableIdMap= new ExtendedMap<int,ExtendedList<TableFragment>>();
    }
    {
      ExtendedList<TableFragment> fragments= m_fragmentsByTableIdMap[table_id];
      if (null == fragments) {
        fragments= new ExtendedList<TableFragment>();
        m_fragmentsByTableIdMap[table_id]= fragments;
      }
      // Fragments are appended in call order, so each table's list keeps the sequence in which
      // they were added.
      fragments.push_back(fragment);
    }
  } // addTableFragment

  public bool getAnyPendingBeforeFloatsOnAnyRegion() {
    if (null == this.m_pending_before_floats_map) {
      return false;
    }
    foreach (KeyValuePair<FlowRouting,ExtendedList<FOFloat_Before>> flows in this.m_pending_before_floats_map) {
      ExtendedList<FOFloat_Before> floats= flows.Value;
      if (null != floats && !floats.empty()) {
        return true;
      }
    }
    return false;
  } // getAnyPendingBeforeFloatsOnAnyRegion

  public ExtendedList<FOFloat_Before> getPendingBeforeFloats(FlowRouting fr) {
    // Created on first use and stored, like the pending footnotes and blocks.
    ExtendedList<FOFloat_Before> rope= m_pending_before_floats_map.get(fr);
    if (null == rope) {
      rope= new ExtendedList<FOFloat_Before>();
      m_pending_before_floats_map[fr]= rope;
    }
    return rope;
  } // getPendingBeforeFloats

  // page sequence ///////////////////////////////////////////////////////////

  /// <summary>
  /// Used by indexing scheme to uniquely identify a page sequence - this counter
  /// is incremented every page serquence; along with the filename and object number it makes a good
  /// combined unique key.
  /// </summary>
  /// <returns></returns>
  public int getPageSequenceCounter() {
    return this._pageSequenceCounter;
  }

  public void incrementPageSequenceCounter() {
    this._pageSequenceCounter++;
  }

  /// <summary>
  /// Add an index entry to the list of all index entries that use the same index_key.
  /// </summary>
  /// <param name="index_key"></param>
  /// <param name="index_class"></param>
  /// <param name="page_number_physical"></param>
  public void addIndexEntry(string index_key,string index_class,int page_number_physical) {
    // Entries with an empty key are ignored. The page-sequence fields are filled only when a page
    // sequence is current.
    if (StringHelper.empty(index_key)) {
      return;
    }
    ExtendedList<object> index_entries= getIndexEntriesForIndexKey(index_key);
    IndexEntry entry= new IndexEntry();
    entry.index_key= index_key;
    entry.index_class= index_class;
    entry.page_number_physical= page_number_physical;
    setContainingPageSequenceObjectNumber(entry);
    index_entries.push_back(entry);
  } // addIndexEntry

  private void setContainingPageSequenceObjectNumber(AbstractIndexingObject entry) {
    // With no current page sequence, the entry keeps its default containing page-sequence values.
    if (null != _currentPageSequence) {
      entry.containing_page_sequence_ono= _currentPageSequence.getObjectNumber();
      entry.containing_page_sequence_header_offset= _currentPageSequence.getHeaderOffset();
    }
  } // setContainingPages

  /// <summary>
  /// Add an index entry to the list of all index entries that use the same index_key.
  /// </summary>
  /// <param name="index_key"></param>
  /// <param name="index_class"></param>
  /// <param name="index_range_begin"></param>
  /// <param name="page_number_physical"></param>
  public void addIndexBeginEntry(string index_key,string index_class
    ,BlockOrInlineLevelNode index_range_begin
    ,int page_number_physical) {
    if (StringHelper.empty(index_key)) {
      return;
    }
    ExtendedList<object> index_entries= getIndexEntriesForIndexKey(index_key);
    IndexEntryRangeBegin entry= new IndexEntryRangeBegin();
    entry.index_class= index_class;
    entry.index_key= index_key;
    entry.id= index_range_begin.id();
    entry.xml_location= index_range_begin.getXMLLocation();
    entry.page_number_physical_start= page_number_physical;
    setContainingPageSequenceObjectNumber(entry);
    index_entries.push_back(entry);
  } // addIndexBeginEntry

  /// <summary>
  /// Scan the index looking for a matching index entry begin
  /// and put the second element into it.
  /// </summary>
  /// <param name="index_range_end"></param>
  public void addIndexRangeEnd(BlockOrInlineLevelNode index_range_end
    ,int page_number_logical,int page_number_physical) {
    string refid= index_range_end.get(Ids.REF_ID).getSpecifiedWithUnits();   // ref-id
    // Without a ref-id the end is ignored, with only an info message.
    if (StringHelper.empty(refid)) {
      Logger.getLogger().info("index-range-end element has empty or missing ref-id attribute");
      return;
    }
    // Sets the end page on the first begin entry with that id, searching every key, whether or not
    // it was already closed. An end with no matching begin is silently ignored.
    foreach (KeyValuePair<object,object> entry in _index) {
      bool found= false;
      ExtendedList<object> rope= (ExtendedList<object>)entry.Value;
      foreach (AbstractIndexingObject obj in rope) {
        if (obj is IndexEntryRangeBegin) {
          IndexEntryRangeBegin inner= (IndexEntryRangeBegin)obj;
          if (refid.Equals(inner.id)) {
            inner.page_number_physical_end= page_number_physical;
            inner.closed= true;
            found= true;
            break; // inner loop
          } // match
        } // iie
      } // is
      if (found) {
        break; // outer loop
      }
    } // es
  } // addIndexRangeEnd


  /// <summary>
  /// Can be null
  /// </summary>
  /// <param name="master"></param>
  public void setCurrentAbstractPageMaster(AbstractPageMaster master) {
    _currentAbstractPageMaster= master;
  } // setCurrentAbstractPageMaster

  /// <summary>
  /// Can be null
  /// </summary>
  public AbstractPageMaster getCurrentAbstractPageMaster() {
    return _currentAbstractPageMaster;
  } // getCurrentAbstractPageMaster

  public FOSimplePageMaster getCurrentSimplePageMaster() {
    return _currentSimplePageMaster;
  } // getCurrentSimplePageMaster

  /// <summary>
  /// Must be non-null
  /// </summary>
  /// <param name="master"></param>
  public void setCurrentSimplePageMaster(FOSimplePageMaster master) {
    _currentSimplePageMaster= master;
  } // setCurrentSimplePageMaster

  ////////////////////// change-bar-begin and end/////////////////////////
  public void addChangeBar(ChangeBar change_bar) {
    // The first bar starts a generation holding just that bar. Every later bar copies the last
    // generation under the next number and adds itself to the copy, so earlier generations stay
    // unchanged. Bars A then B give generation 1 {A} and generation 2 {A, B}.
    if (ExtendedList<object>.empty(_change_bar_generations)) {
      _change_bar_generation_sequence++;
      ChangeBarGeneration generation= new ChangeBarGeneration();
      generation.generation= _change_bar_generation_sequence;
      generation.addBar(change_bar);
      _change_bar_generations.push_back(generation);
    } else {
      ChangeBarGeneration copy_of_last= getCopyOfLastChangeBarSet();
      copy_of_last.addBar(change_bar);
      _change_bar_generations.push_back(copy_of_last);
    }
  } // addChangeBar

  private ChangeBarGeneration getCopyOfLastChangeBarSet() {
    if (ExtendedList<object>.empty(_change_bar_generations)) {
      return null;
    }
    ChangeBarGeneration last= (ChangeBarGeneration)_change_bar_generations.last();
    _change_bar_generation_sequence++;
    ChangeBarGeneration copy= new ChangeBarGeneration();
    copy.generation= _change_bar_generation_sequence;
    copy.addBars(last);
    return copy;
  } // getCopyOfLastChangeBarSet

  /// <summary>
  /// Find the first element with a matching class-name and remove it from the copied set
  /// </summary>
  public void removePrevailingChangeBar(ObjectWithAttributes end) {
    // An end with no generations or no class name is warned about and ignored. Otherwise a new
    // generation is pushed with the ended bar removed, so after {A, B} ending A gives a further
    // generation {B}.
    if (ExtendedList<object>.empty(_change_bar_generations)) {
      Logger.getLogger().warning("found a change-bar-end at " 
        + end.getXMLLocation() + " cannot find matching change-bar-begin"
        );
      return;
    }
    string class_name= end.get(Ids.CHANGE_BAR_CLASS).getSpecifiedWithUnits();   // change-bar-class
    if (StringHelper.empty(class_name)) {
      Logger.getLogger().warning("found a change-bar-end at "
        + end.getXMLLocation() + " with missing or empty change-bar-class");
      return;
    }
    ChangeBarGeneration copy_of_last= getCopyOfLastChangeBarSet();
    copy_of_last.remove(end);
    _change_bar_generations.push_back(copy_of_last);
  } // removePrevailingChangeBar

  public int getChangeBarPrevailingSetNumber() {
    // 0 means no change bar has been recorded; otherwise this is the newest generation number.
    if (ExtendedList<object>.empty(_change_bar_generations)) {
      return 0;
    } else {
      ChangeBarGeneration gen= (ChangeBarGeneration)_change_bar_generations.last();
      return gen.generation;
    }
  } // getChangeBarPrevailingSetNumber

  /// <summary>
  /// if change-bars are used in the document, return the highest
  /// denominator
  /// </summary>
  public bool getChangeBarsUsedInThisDocument() {
    // The sequence only ever increases, so this stays true once the first change-bar generation
    // exists.
    return 0 != _change_bar_generation_sequence;
  } // getChangeBarsUsedInThisDocument
  ////////////////////// change-bar-begin and end/////////////////////////

  /// <summary>
  /// Is bidi processing required on all character strings or is it required only on
  /// specific character strings? This may be true because of system policy (locale etc).
  /// </summary>
  /// <returns></returns>
  public bool getBidiProcessingOrShapingRequired() {
    return _bidi_processing_or_shaping_required;
  } // getBidiPROCESSINGRequired

  public void setBidiProcessingOrShapingRequired(bool value) {
    _bidi_processing_or_shaping_required= value;
  } // setBidiPROCESSINGRequired

  /// <summary>
  /// A temporary file is needed in there areas of Ibex4 Impl_FORenderer:
  ///
  /// 1. An FO document that is larger than the memory capacity of the machine on which Ibex is running
  /// 2. Creation of a file that is bigger than can be placed in memory
  /// 3. Creation of a file that has some objects that can only be written out after other
  /// objects - simular to 2.
  ///
  /// </summary>
  /// <returns></returns>
  public ITemporaryFileManager getTemporaryFileManager() {
    return _temporary_file_manager;
  } // getTemporaryFileManager

  public void setTemporaryFileManager(ITemporaryFileManager manager) {
    // Null is rejected with IbexException, so getTemporaryFileManager never returns null.
    if (null == manager) {
      throw new IbexException("cannot set temporary file manager to null");
    }
    _temporary_file_manager= manager;
  } // setTemporaryFileManager

  public void setLastFormattingResult(FormattingResult result) {
    _last_formatting_result= result;
  } // setLastFormattingResult

  public FormattingResult getLastFormattingResult() {
    return this._last_formatting_result;
  } // getLastFormattingResult

  public HyperObjectsOverflowChecker getHyperObjectsOverflowChecker() {
    return _checker;
  } // getHyperObjectsOverflowChecker

  public void setUsingDefaultColorProfile(bool value) {
    _using_default_color_profile= value;
  } // setUsingDefaultColorProfile

  /// <summary>
  /// The default color space /ICCBased[stream] reference is always declared, but only added as color space
  /// for the page if used.
  /// </summary>
  /// <returns></returns>
  public bool getUsingDefaultColorProfile() {
    return _using_default_color_profile;
  } // getUsingDefaultColorProfile

  /// <summary>
  /// The default color space /ICCBased[stream] reference is always declared, but only added as color space
  /// for the page if used. For getting at it when not in the same method.
  /// This value must be set to match the actual object number of the PDFICCBasedColorSpaceStream object
  /// when the object is created prior to writing out the PDF. In this release, this is done in the
  /// Catalog constructor. The items are written out in the Assembler, 
  /// </summary>
  public RenderingContext setColorSpaceMainObjectNumber(int value) {
    _colorspace_main_object_number= value;
    return this;
  } // setColorSpaceMainObjectNumber

  /// <summary>
  /// The default color space /ICCBased[stream] reference is always declared, but only added as color space
  /// for the page if used. For getting at it when not in the same method.
  /// </summary>
  public int getColorSpaceMainObjectNumber() {
    return _colorspace_main_object_number;
  } // getColorSpaceMainObjectNumber

  /// <summary>
  /// The stream for the default color space /ICCBased[stream] reference is always declared, but only added as a color space
  /// for the page if used. For getting at it when not in the same method.
  /// This value must be set to match the actual object number of the PDFICCBasedColorSpaceStream object
  /// when the object is created prior to writing out the PDF. In this release, this is done in the
  /// Catalog constructor.
  /// </summary>
  /// <returns></returns>
  public RenderingContext setColorSpaceStreamObjectNumber(int value) {
    _colorspace_stream_object_number= value;
    return this;
  } // setColorSpaceStreamObjectNumber

  /// <summary>
  /// The stream for the default color space /ICCBased[stream] reference is always declared, but only added as a color space
  /// for the page if used. For getting at it when not in the same method.
  /// </summary>
  public int getColorSpaceStreamObjectNumber() {
    return _colorspace_stream_object_number;
  } // getColorSpaceStreamObjectNumber

  /// <summary>
  /// Called from vector graphics; equal to the default destination color space,
  /// which may be device or /ICCBased[stream] or /Lab. The destination may default,
  /// be OutputIntent based (output intent RGB or PDF/X-4), or may be embedded in the
  /// source XSL (in which case we need to specify the object number?).
  /// </summary>
  public PDFObject getDefaultColorSpace() {
    // Needs a catalog; with none set, this throws NullReferenceException.
    return this.m_catalog.getDefaultICCColorSpace();
  } // getDefaultColorSpace

  /// <summary>
  /// this version returns the referenced object
  /// </summary>
  public PDFObject getDefaultColorSpaceStream() {
    return this.m_catalog.getDefaultColorSpaceStream();
  } // getDefaultColorSpaceStream

  /// <summary>
  /// Rest assured that the algorithm that builds the document always
  /// writes the streams prior to writing the pages, since it is filling
  /// a tree from the bottom up.
  /// </summary>
  public PrimitiveArrayExpandable getPrimitiveReferenceToDefaultColorStream() {
    // Builds the two-element array [/ICCBased ref] pointing at the default color space stream.
    PrimitiveArrayExpandable primary= new PrimitiveArrayExpandable();
    primary.add(Names.ICCBASED);
    primary.add(new IndirectReference(this.getDefaultColorSpaceStream()));
    return primary;
  } // getPrimitiveReferenceToDefaultColorStream

  public DateTime getCreationDateTime() {
    return this._creation_date_time;
  } // getCreationDateTime

  public void setTitleLoadedFromMetadata(bool value) {
    _title_loaded_from_metadata= value;
  }

  public bool getTitleLoadedFromMetadata() {
    return _title_loaded_from_metadata;
  }

  public void setAuthorLoadedFromMetadata(bool value) {
    _author_loaded_from_metadata= value;
  }

  public bool getAuthorLoadedFromMetadata() {
    return _author_loaded_from_metadata;
  }

  public void setSubjectLoadedFromMetadata(bool value) {
    _subject_loaded_from_metadata= value;
  }

  public bool getSubjectLoadedFromMetadata() {
    return _subject_loaded_from_metadata;
  }

  public void setKeywordsLoadedFromMetadata(bool value) {
    _keywords_loaded_from_metadata= value;
  }

  public bool getKeywordsLoadedFromMetadata() {
    return _keywords_loaded_from_metadata;
  }

  public ILogicalFont getFont(int font_handle) {
    // Null for a handle never issued by getFontHandle.
    if (!this._font_handle_to_font_map.ContainsKey(font_handle)) {
      return null;
    }
    return (ILogicalFont)this._font_handle_to_font_map.get(font_handle);
  }

  /// <summary>
  /// Get a font with a end character offset unspecified (-1).
  /// </summary>
  public int getFontHandle(ObjectWithAttributes node) {
    // -1 means no particular code point.
    ILogicalFont font= _fontFactory.getFont(node,-1);
    return this.getFontHandle(font);
  }

  /// <summary>
  /// Get a font with a specified code-point.
  /// </summary>
  public int getFontHandle(ObjectWithAttributes node,int code_point) {
    ILogicalFont font= _fontFactory.getFont(node,code_point);
    return this.getFontHandle(font);
  } //   

  public bool getUsing40BitEncryptor() {
    return _using_40_bit_enryptor;
  } // getUsing40BitEncryptor

  public void setUsing40BitEncryptor(bool value) {
    _using_40_bit_enryptor= value;
  } // setUsing40BitEncryptor

  public bool getInFinalBidiProcessing() {
    return _in_final_bidi_processing;
  } // getInFinalBidiProcessing

  public void setInFinalBidiProcessing(bool value) {
    _in_final_bidi_processing= value;
  } // setInFinalBidiProcessing

  // 2014-11-30 implemented custom numbers for suddenly requested feature.
  public bool getCustomNumbersUsed() {
    return _custom_numbers_used;
  } // getCustomNumbersUsed

  public CustomNumber getCustomNumber(CustomPageNumberCitationBase source) {
    if (null == source) {
      return null;
    }
    // Counters are created once per counter-name. The initial value and the increment flags are
    // read only from the element that creates the counter; later elements with the same name share
    // it and their settings are ignored.
    bool name= source.GetHasProperty(Ids.COUNTER_NAME);   // counter-name
    string counter_name;
    if (!name) {
      Logger.getLogger().warning("ibex:custom-counter element is missing the counter-name attribute");
      return null;
    }
    if (null == _custom_numbers) {
      _custom_numbers= new ExtendedMap<object,object>();
    }
    counter_name= source.get(Ids.COUNTER_NAME).getString(source);
    CustomNumber custom_number= (CustomNumber)_custom_numbers.getObject(counter_name);
    if (null == custom_number) {
      Logger.getLogger().info("creating custom number " + counter_name);
      custom_number= new CustomNumber();
      _custom_numbers.Add(counter_name,custom_number);
      // The counter is already stored before these reads. If one throws, it is logged, the
      // remaining settings are skipped, and the partly configured counter stays in use.
      try {
        if (source.GetHasProperty(Ids.COUNTER_INITIAL_VALUE)) {   // counter-value
          int value= source.get(Ids.COUNTER_INITIAL_VALUE).getInteger(source);
          custom_number.value= value;
        }
        if (source.GetHasProperty(Ids.COUNTER_POST_INCREMENT)) {   // counter-post-increment
          string yes_no= source.get(Ids.COUNTER_POST_INCREMENT).getString(source);
          // Only the exact string "true" enables an increment.
          if ("true".Equals(yes_no)) {
            custom_number.post_increment= true;
          }
        }
        if (source.GetHasProperty(Ids.COUNTER_PRE_INCREMENT)) {   // counter-pre-increment
          string yes_no= source.get(Ids.COUNTER_PRE_INCREMENT).getString(source);
          if ("true".Equals(yes_no)) {
            custom_number.pre_increment= true;
          }
        }
      } catch (Exception exc) {
        Logger.getLogger().warning(exc);
      }
    }
    return custom_number; // never null
  } // getCustomNumber

  public void setCustomNumbersUsed(bool value) {
    _custom_numbers_used= value;
  } // setCustomNumbersUsed

  public ChangeBarGeneration getChangeBarGeneration(int generation) {
    // Linear search; null when no generation has that number.
    if (ExtendedList<object>.empty(_change_bar_generations)) {
      return null;
    }
    foreach (ChangeBarGeneration gen in _change_bar_generations) {
      if (gen.generation == generation) {
        return gen;
      }
    }
    return null; // for-loop will never drop through unless error
  } // getChangeBarGeneration

  public void clearChangeBarBlockLists() {
    if (ExtendedList<object>.empty(_change_bar_generations)) {
      return;
    }
    foreach (ChangeBarGeneration gen in _change_bar_generations) {
      gen.clearChangeBarBlockLists();
    }
  } // clearChangeBarBlockLists

  public void addMarkerOccurrence(ObjectWithAttributes container,FOMarker marker,int page_number) {
    string marker_class= marker.get(Ids.MARKER_CLASS_NAME).getSpecifiedWithUnits();   // marker-class-name
    // Markers without a marker-class-name are dropped. The rest are appended per class in call
    // order, which getMarker relies on when it takes the last occurrence.
    if (StringHelper.empty(marker_class)) {
      return;
    }
    ExtendedList<object> list= null;
    if (!ExtendedMap<object,object>.empty(_markers)) {
      list= (ExtendedList<object>)_markers[marker_class];
    }
    if (null == list) {
      list= new ExtendedList<object>();
      _markers[marker_class]= list;
    }
    Occurrence occurrence= new Occurrence();
    occurrence.class_name= marker_class;
    occurrence.marker= marker;
    occurrence.page_number= page_number;
    occurrence.part= container.getPart();
    list.push_back(occurrence);
  } // addMarkerOccurrence

  public RegexWrapperFactory getRegexWrapperFactory() {
    return this._regex_wrapper_factory;
  } // getRegexWrapperFactory

  public bool getMarkersAreUsedInThisDocument() {
    return _markers_are_used;
  } // getMarkersAreUsedInThisDocument

  public RenderingContext setMarkersAreUsedInThisDocument(bool value) {
    _markers_are_used= value;
    return this;
  } // setMarkersAreUsedInThisDocument

  // 2014-12-10 could perhaps be moved to font-factory
  public int getFontHandle(ILogicalFont font) {
    // Handles are issued in order of first request: the first distinct font gets 1, the next 2. A
    // font already in the map always gets its existing handle back.
    int font_handle= 0;
    if (m_font_object_to_font_handle.ContainsKey(font)) {
      font_handle= m_font_object_to_font_handle.get(font);
    } else {
      font_handle= (Int16)(m_font_object_to_font_handle.Count + 1); // current handle, add one since zero is not a valid number.
      m_font_object_to_font_handle[font]= font_handle; // map the font object to the handle
      this._font_handle_to_font_map[font_handle]= font; // posibly two ways to get the font back
    }
    return font_handle;
  } // getFontHandle

  public bool getTransparentImagesUsed() {
    // True if any mapped value is a transparency group.
    if (ExtendedMap<object,object>.empty(_logical_image_to_xobject_image_or_transparency_group)) {
      return false;
    }
    foreach (KeyValuePair<object,object> entry in _logical_image_to_xobject_image_or_transparency_group) {
      object value= entry.Value;
      if (value is PDFTransparencyGroupXObject) {
        return true;
      }
    }
    return false;
  } // getTransparentImagesUsed

  public FloatHelper getFloatHelper() {
    return _float_helper_instance;
  } // getFloatHelper

  public PathComponentFactory getPathComponentFactory() {
    return _path_component_factory;
  } // getPathComponentFactory

  public void setProgressCallback(IProgressCallback callback) {
    _progress_callback= callback;
  } // setProgressCallback

  public void setPageNumberFormatCallback(IPageNumberFormatCallback callback) {
    _page_number_format_callback= callback;
  } // setPageNumberFormatCallback

  public IPageNumberFormatCallback getPageNumberFormatCallback() {
    return _page_number_format_callback;
  } // getPageNumberFormatCallback

  public IProgressCallback getProgressCallback() {
    return _progress_callback;
  } // getProgressCallback

  public void setFontCallback(IFontCallback callback) {
    _font_callback= callback;
  } // setFontCallback

  public IFontCallback getFontCallback() {
    return _font_callback;
  } // getFontCallback

  public bool getBidiCharactersInDocument() {
    return m_bidi_characters_in_document;
  } // getBidiCharactersInDocument

  public void setCharactersInDocument(bool value) {
    m_bidi_characters_in_document= value;
  }

  /// <summary>
  /// if a bidi character is found, set the flag (once set, does not reset)
  /// </summary>
  /// <param name="text"></param>
  public void setBidiCharactersFoundFlag(string text) {
    // Once set, the flag stays true until setCharactersInDocument clears it. The scan stops at the
    // first character that needs bidi processing or shaping.
    if (m_bidi_characters_in_document) { // if already set, don't reset
      return;
    }
    if (StringHelper.empty(text)) {
      return;
    }
    BidiTypeResolver tr= getBidiTypeResolver();
    if (null == tr) {
      return;
    }
    for (int count= 0; count < text.Length; count++) {
      char ch= text[count];
      if (tr.getRequiresBidiOrShaping(ch)) {
        m_bidi_characters_in_document= true;
        return;
      }
    } // forend
  } // setBidiCharactersFoundFlag

  public void incrementBlockElementWrittenCount() {
    _block_elements_written++;
  } // incrementBlockElementWrittenCount

  public int getBlockElementsWrittenCount() {
    return _block_elements_written;
  } // getBlockElementsWrittenCount

  /// <summary>
  /// Load a TTF, OTF, Type1 or Type3 font into memory.
  ///
  /// Currently supported formats:
  /// TTF
  /// OTF
  /// Type1 (PFB)
  /// Type3 (Not Yet Supported)
  ///
  /// </summary>
  /// <param name="font_family"></param>
  /// <param name="font_data"></param>
  public void LoadFontFromMemory(string font_family,bool bold,bool italic,byte[] font_data) {
    // A null or empty family or data is ignored. The family is stored lower-cased, and every font
    // loaded here is marked truetype_from_memory whatever its actual format.
    if (null == font_family || 0 == font_family.Length || null == font_data || 0 == font_data.Length) {
      return;
    }
    FontDatabase db= this.m_fontFinder.getDB();
    font_type tp_in= font_type.truetype_from_memory;
    FontDatabaseEntry fdbe= new FontDatabaseEntry(tp_in);
    fdbe.name= font_family.ToLower();
    fdbe.font_data= font_data;
    fdbe.bold= bold;
    fdbe.italic_or_oblique= italic;
    db.AddFont(fdbe);
  } // addTrueTypeFromMemory

  /// <summary>
  /// Map the value of the font-family attribute to a font
  /// that has already been loaded, for the purpose of
  /// causing callback to determine whether a glyph is
  /// available in a font.
  /// </summary>
  /// <param name="font_family"></param>
  /// <param name="alias"></param>
  public void setFontAlias(string font_family,string alias) {
    FontDatabase db= this.m_fontFinder.getDB();
    db.setFontSubstitution(alias,font_family); // face name is key
  } // setFontCallbackIdentifier

  /// <summary>
  /// Set the font_family_callback_identifier for a font_family name that
  /// is not identified in the (Microsoft) Registry and can therefore not contain
  /// a file URL.
  /// 
  /// The identifier is a string that can be used to locate the font.
  /// </summary>
  /// <param name="font_family"></param>
  /// <param name="identifier"></param>
  public void setNonRegistryFontIdentifier(string font_family,bool bold,bool italic,bool true_type,string identifier) {
    if (null == font_family) {
      return;
    }
    FontDatabase db= this.m_fontFinder.getDB();
    font_type tp;
    if (true_type) {
      tp= font_type.truetype;
    } else {
      tp= font_type.type1;
    }
    // The entry is built with the plain type and then switched to the callback variant, so the
    // database sees a callback font located through identifier.
    FontDatabaseEntry fdbe= new FontDatabaseEntry(tp);
    fdbe.name= font_family.ToLower();
    if (true_type) {
      fdbe.type= font_type.callback_truetype;
    } else {
      fdbe.type= font_type.callback_type1;
    }
    fdbe.bold= bold;
    fdbe.italic_or_oblique= italic;
    fdbe.callback_identifier= identifier;
    db.AddFont(fdbe);
  } // setNonRegistryFontIdentifier

  public void addAttachment(EmbeddedFileNode node) {
    if (null != node) {
      this._embedded_files.push_back(node);
    }
  }

  public ExtendedList<object> getEmbeddedFiles() {
    return _embedded_files;
  } // getEmbeddedFileNumbers

  public void storeEmbeddedFileId(string id,PDFDictionary file) {
    _embedded_file_id_to_object_number_map.Add(id,file);
  } // storeEmbeddedFileId

  public bool getIdIsEmbeddedFile(string id) {
    // True only for ids passed to storeEmbeddedFileId.
    if (null != _embedded_file_id_to_object_number_map && _embedded_file_id_to_object_number_map.ContainsKey(id)) {
      return true;
    }
    return false;
  } // getIdIsEmbeddedFile

  public PDFDictionary getEmbeddedFileNumber(string id) {
    if (null == _embedded_file_id_to_object_number_map) {
      return null;
    }
    if (_embedded_file_id_to_object_number_map.ContainsKey(id)) {
      PDFDictionary ret= (PDFDictionary)_embedded_file_id_to_object_number_map.getObject(id);
      return ret;
    }
    return null;
  } // getEmbeddedFileNumber

  //////////////////////////////////////////////////////
  public void diagnostic(string str) {
    _diagnostics.Append(str).Append("\n");
  } // diagnostic
  public StringBuilder getDiagnostics() {
    return _diagnostics;
  } // getDiagnostics
  public int getNextObjectNumber() {
    // The counter is incremented before it is returned, so from its start value of 1 the first
    // number is 2. getLastAllocatedObjectNumber returns the last number given out, or 1 before
    // any.
    if (_object_counter > Int32.MaxValue) {
      _object_counter= 0;
    }
    _object_counter++;
    return _object_counter;
  } // getNextObjectNumber
  public int getLastAllocatedObjectNumber() {
    return _object_counter;
  }

  public ExtendedMap<object,object> getImageToXObjectMap() {
    return this._logical_image_to_xobject_image_or_transparency_group;
  }

  public ExtendedMap<object,object> getLogicalFonts() {
    return this._logicalToPhysicalFontMap;
  }

  /// <summary>
  /// Called from the layout manager.
  /// </summary>
  /// <param name="rc"></param>
  /// <param name="font_handle"></param>
  /// <returns></returns>
  public IPhysicalFont getPhysicalFontFromLogicalFont(RenderingContext rc,int font_handle) {
    ILogicalFont font= this.getFont(font_handle);
    return this.getPhysicalFontFromLogicalFont(rc,(ILogicalFontRO)font);
  } // getPhysicalFontFromLogicalFont

  /// <summary>
  /// Called from the general render method.
  /// </summary>
  public IPhysicalFont getPhysicalFontFromLogicalFont(RenderingContext rc,ILogicalFontRO font) {
    IPhysicalFont pfont;
    // A BoldFontShim is unwrapped first, so a shim and its real font share one physical font.
    if (font is BoldFontShim) {
      BoldFontShim bfs= (BoldFontShim)font;
      font= bfs.getRealFont();
    }
    // A physical font is created once per logical font and cached; later requests return the
    // cached one.
    pfont= (IPhysicalFont)this._logicalToPhysicalFontMap.getObject(font);
    if (null != pfont) {
      return pfont;
    }
    pfont= FontObjectFactory.create(rc,font);

    this._logicalToPhysicalFontMap[font]= pfont;
    return pfont;
  } // getPhysicalFontFromLogicalFont

  /// <summary>
  /// Must always be present in the root resources for the page.
  /// </summary>
  /// <param name="image"></param>
  public void createImageXObjectIfNeeded(LogicalImage image) {
    XObject xobject= image.getXObject();
    // Building the XObject consumes the image data, which is then released with setData(null).
    // Later calls find the XObject already set and do nothing.
    if (null == xobject) {
      xobject= ImageXObjectFactory.create(this,image);
      xobject.setNumberIfZero(this.getObjectNumberer());
      image.setData(null);
      image.setXObject(xobject);
    }
  } // createImageXObjectIfNeeded

  /// <summary>
  /// allows multiple images to map to one XObject image, or multiple logical images to
  /// multiple XObject images.
  /// </summary>
  /// <param name="image"></param>
  /// <param name="image_or_group"></param>
  public void setImageToXObjectMapping(LogicalImage image,XObject image_or_group) {
    _logical_image_to_xobject_image_or_transparency_group.setObject(image,image_or_group);
  } // mapImageToXObject

  /// <summary>
  /// Create and return a transparency group for the given image.
  /// Leaves the object in the logical map, in case the image is reused
  /// (multiple target pages).
  /// </summary>
  /// <param name="image"></param>
  /// <returns></returns>
  public PDFTransparencyGroupXObject getTransparencyGroupForImage(LogicalImage image) {
    PDFTransparencyGroupXObject atransparencygroup= null;

    // Returns the mapped group if the image already has one. The cast means the image must not be
    // mapped to a plain XObject, or InvalidCastException is thrown.
    atransparencygroup= (PDFTransparencyGroupXObject)_logical_image_to_xobject_image_or_transparency_group.getObject(image);
    if (null != atransparencygroup) {
      return atransparencygroup;
    }

    atransparencygroup= new PDFTransparencyGroupXObject(getObjectNumberer().getNext());

    // The identity matrix [1 0 0 1 0 0] makes the form draw in its own coordinates, without
    // scaling or offset.
    int[] ints= { 1,0,0,1,0,0 }; // by gawd, this line is important:
    PrimitiveArrayOfInts matrix= new PrimitiveArrayOfInts(ints);
    PDFGroupEntry gdict= new PDFGroupEntry();

    gdict.addEntry(Names.S,Names.TRANSPARENCY);
    // PDF/X output blends in DeviceCMYK; all other output uses the default ICCBased color space
    // stream.
    if (getCreatingPDFXFile()) {
      gdict.addEntry(Names.CS,Names.DEVICECMYK);
    } else {
      gdict.addEntry(Names.CS,getPrimitiveReferenceToDefaultColorStream());
    }
    XObject xobject= image.getXObject();
    atransparencygroup.setImageXObject(xobject);
    ResourcesDictionary procset_dict= new ResourcesDictionary();
    ProcSet proc_set= procset_dict.getProcSet();

    int[] boundingie= { 0,0,1,1 }; // x y width height 
    // The size is scaled by 0.001 and truncated to an int: a width of 200500 gives 200, and 999
    // gives 0.
    boundingie[2]= (int)(image.getWidthMpsF() * 0.001f);  // widthMpsF()
    boundingie[3]= (int)(image.getHeightMps() * 0.001f);


    PrimitiveArrayOfInts bounding= new PrimitiveArrayOfInts(boundingie);

    atransparencygroup.addEntry(Names.MATRIX,matrix)
      .addEntry(Names.TYPE,Names.XOBJECT)
      .addEntry(Names.SUBTYPE,Names.FORM)
      .addEntry(Names.FORMTYPE,new PrimitiveInteger(1))
      .addEntry(Names.BBOX,bounding)
      .addEntry(Names.RESOURCES,procset_dict);

    atransparencygroup.addEntry(Names.GROUP,gdict); // transparency group

    PrimitiveDictionary nameds= new PrimitiveDictionary();

    proc_set.add(Names.IMAGEC).add(Names.IMAGEB).add(Names.IMAGEI);
    procset_dict.addEntry(Names.PROCSET,proc_set);
    // The image and any bitmap companions listed as additional objects are named in the form's
    // resources, since the content stream can only invoke names that appear there.
    nameds.addEntry(xobject.getName(),new IndirectReference(xobject));
    if (xobject is BitmapImageXObject) {
      BitmapImageXObject bitmap= (BitmapImageXObject)xobject;
      ExtendedList<object> list= bitmap.getAdditionalObjects();
      if (!ExtendedList<object>.empty(list)) {
        foreach (object o in list) {
          if (o is BitmapImageXObject) {
            BitmapImageXObject extended_graphics_state= (BitmapImageXObject)o;
            nameds.addEntry(extended_graphics_state.getName(),new IndirectReference(extended_graphics_state));
          }
        }
      }
    }
    procset_dict.addEntry(Names.NAME_XOBJECT,nameds);

    // The content stream is "/Name Do", which draws the image once.
    atransparencygroup.append("/").append(xobject.getName().getValue()).append(" Do");

    return atransparencygroup;
  } // getTransparencyGroupForImage

  internal string GetIdForFootnoteNumber(int number) {
    // Returns "" rather than null for a number with no recorded id.
    if (!footnoteNumberToId.ContainsKey(number)) return "";
    return footnoteNumberToId[number];
  }

}//endclass
}
