/*
 * Writes a PDF file through a RenderingContext. initialise stores the context and writes the
 * header. endPDFFile then assembles the closing objects: output intents, math objects, an optional
 * AcroForm, the catalog's own objects, the Info dictionary and the encryption and ID data. Each of
 * these is queued on the catalog as an unwritten object. The queue is flushed once, and the
 * cross-reference table and trailer are built from the objects the catalog reports as written. The
 * fields infoBlock, _encrypt_block, m_idBlock and _section carry state from the object-building
 * steps to the trailer, so that order of calls must be kept.
 */
using ibex4.config;
using ibex4.exceptions;
using ibex4.intermediateformat;
using ibex4.logging;
using ibex4.logical;
using ibex4.utils;
using ibex4.utils.helpers;
using System;
using System.Runtime;
using System.Text;

namespace ibex4.renderer
{
    ///<summary>
    /// Renderer - acts as a PDF generator
    ///</summary>

    internal class Renderer
    {
        /// <summary>
        /// Built by crossReferenceTable and read by trailer for /Size and startxref, so the table
        /// must be produced before the trailer is written.
        /// </summary>
        private destinations.pdf.CrossReferenceSection _section;

        /// <summary>
        /// Created by makeInfoObject; trailer writes a reference to it as /Info, so it is null
        /// until endPDFFile has called makeInfoObject.
        /// </summary>
        private destinations.pdf.PDFDictionary infoBlock;
        /// <summary>
        /// Remains null unless the document is encrypted; trailer writes an /Encrypt entry only
        /// when this has been set.
        /// </summary>
        private destinations.pdf.PDFDictionary _encrypt_block;
        /// <summary>
        /// Two-element ID array, built whenever makeEncryptBlock runs; trailer writes /ID only when
        /// it is set.
        /// </summary>
        private destinations.pdf.primitives.PrimitiveArrayExpandable m_idBlock;


        /// <summary>
        /// Set by initialise; every byte of output passes through this context, and its running
        /// offset feeds the cross-reference data.
        /// </summary>
        protected RenderingContext _rc;

        /// <summary>
        /// Strings are turned into bytes with ByteHelper and then written through the byte
        /// overload.
        /// </summary>
        protected void output(string s)
        {
            output(ByteHelper.getBytes(s));
        }

        private void output(byte[] bytes)
        {
            _rc.write(bytes);
        }

        /// <summary>
        /// Used for objects that serialise themselves, such as the cross-reference section.
        /// </summary>
        private void output(interfaces.IWriteableAsPDF wr)
        {
            wr.writeAsPDF(_rc);
        }

        /// <summary>
        /// Writes the %PDF- version line, followed by a second comment line.
        /// </summary>
        protected virtual void outputDocumentHeader()
        {
            // Falls back to version 1.3 when there is no context or no document; otherwise the
            // document supplies the version.
            string version = "1.3";
            if (_rc != null)
            {
                logical.DocumentBase doc = _rc.getDocument();
                if (doc != null)
                {
                    version = doc.getPDFVersion();
                }
            }
            output("%PDF-" + version + "\n");

            // The second line is built as characters and encoded as UTF-8, so the written bytes
            // are the UTF-8 encoding of these characters, not the char values themselves.
            var builder = new StringBuilder();
            builder.Append("%").Append((char)0xc8).Append((char)0xc1).Append((char)0xc4).Append((char)0xd7).Append('\r').Append('\n');
            var bytes = Encoding.UTF8.GetBytes(builder.ToString());
            output(bytes);
        }

        /// <summary>
        /// Builds the document Info dictionary from document properties and rendering flags, gives
        /// it an object number and queues it on the catalog so the final flush writes it.
        /// </summary>
        private void makeInfoObject(RenderingContext rc)
        {
            var doc = rc.getDocument();
            infoBlock = new destinations.pdf.PDFDictionary();

            // The dictionary takes the next object number so that trailer can refer to it
            // indirectly.
            infoBlock.setNumber(rc.getNext());
            infoBlock.addEntry(destinations.pdf.Names.PRODUCER, destinations.pdf.primitives.PrimitiveFactory.makeString(versioning.XVersion.getInfoVersion(), doc, infoBlock));
            // Creation and modification dates both come from rc.getCreationDateTime, so the two
            // entries are always equal.
            infoBlock.addEntry(destinations.pdf.Names.CREATIONDATE, destinations.pdf.primitives.PrimitiveFactory.makeDate(doc, infoBlock, rc.getCreationDateTime()));
            infoBlock.addEntry(destinations.pdf.Names.MODIFICATION_DATE, destinations.pdf.primitives.PrimitiveFactory.makeDate(doc, infoBlock, rc.getCreationDateTime()));

            if (doc != null)
            {
                // Subject, author, title and keywords are each skipped when the context reports
                // that field as already loaded from metadata.
                bool loadedFromMetadata = rc.getSubjectLoadedFromMetadata();
                if (loadedFromMetadata == false)
                {
                    string subject = doc.get(Defs.SUBJECT).getString(doc);
                    if (StringHelper.empty(subject) == false)
                    {
                        infoBlock.addEntry(destinations.pdf.Names.SUBJECT, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(subject, doc, infoBlock));
                    }
                }


                loadedFromMetadata = rc.getAuthorLoadedFromMetadata();
                if (loadedFromMetadata == false)
                {
                    // Author and title are read with getSpecifiedWithUnits, while subject, creator
                    // and keywords are read with getString(doc).
                    string author = doc.get(Defs.AUTHOR).getSpecifiedWithUnits();
                    if (StringHelper.empty(author) == false)
                    {
                        infoBlock.addEntry(destinations.pdf.Names.AUTHOR, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(author, doc, infoBlock));
                    }
                }
               
                loadedFromMetadata = rc.getTitleLoadedFromMetadata();
                if (loadedFromMetadata == false)
                {
                    string title = doc.get(Defs.TITLE).getSpecifiedWithUnits();
                    if (StringHelper.empty(title) == false)
                    {
                            infoBlock.addEntry(destinations.pdf.Names.TITLE, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(title, doc, infoBlock));
                    }
                    else if (rc.getCreatingPDFXFile() == true)
                    {
                        // An empty title is replaced by a placeholder only for PDF/X or PDF/A
                        // output. PDF/X is tested first, so output flagged as both gets the PDF/X
                        // placeholder.
                        infoBlock.addEntry(destinations.pdf.Names.TITLE, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode("required-pdfx-title", doc, infoBlock));
                    }

                    else if (rc.getCreatingPDFAFile() == true)
                    {
                        infoBlock.addEntry(destinations.pdf.Names.TITLE, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode("required-pdfa-title", doc, infoBlock));

                    }
                }

                // Creator has no metadata flag and is added whenever the document gives a
                // non-empty value.
                string creator = doc.get(Defs.CREATOR).getString(doc);
                if (StringHelper.empty(creator) == false)
                {
                    infoBlock.addEntry(destinations.pdf.Names.CREATOR, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(creator, doc, infoBlock));
                }

                loadedFromMetadata = rc.getKeywordsLoadedFromMetadata();
                if (loadedFromMetadata == false)
                {
                    string keywords = doc.get(Defs.KEYWORDS).getString(doc);
                    if (StringHelper.empty(keywords) == false)
                    {
                        infoBlock.addEntry(destinations.pdf.Names.KEYWORDS, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(keywords, doc, infoBlock));
                    }
                }
                // Trapped is set to False only for PDF/X output, and only when a document exists.
                if (rc.getCreatingPDFXFile() == true)
                {
                    infoBlock.addEntry(destinations.pdf.Names.TRAPPED, destinations.pdf.Names.FALSE);
                }
            }

            if (rc.getCreatingPDFXFile() == true)
            {
                // The PDF/X version string comes from the context settings rather than from the
                // document.
                infoBlock.addEntry(destinations.pdf.Names.GTS_PDFXVersion, new destinations.pdf.primitives.PrimitiveString(infoBlock, rc.Settings.PDFX_VERSION));
            }


            // Each custom attribute key and value is cast to string; the key becomes a PDF name. A
            // failure on one entry is logged and the loop moves on to the next entry.
            var customAttributes = doc.customAttributes();
            if (customAttributes != null)
            {
                foreach (var entry in customAttributes)
                {
                    string name = (string)entry.Key;
                    string value = (string)entry.Value;
                    try
                    {
                        var propName = new destinations.pdf.primitives.Name(name);
                        infoBlock.addEntry(propName, destinations.pdf.primitives.PrimitiveFactory.makeStringUnicode(value, doc, infoBlock));
                    }
                    catch (Exception ex)
                    {
                        Logger.getLogger().info("error adding customer property [" + name + "] " + ex.Message);
                    }
                }
            }

            // Queuing on the catalog is what gets the dictionary written at the final flush; with
            // no catalog it is built but not queued.
            var catalog = rc.getCatalog();
            if (catalog != null)
            {
                catalog.addUnwrittenObject(new destinations.pdf.RenderedObject(rc, infoBlock));
            }
        }

        /// <summary>
        /// For PDF/X output only, adds an OutputIntents array to the catalog with a single intent
        /// dictionary that references a new colour profile stream.
        /// </summary>
        private void addPDFXOutputIntents(RenderingContext rc)
        {
            if (rc.getCreatingPDFXFile() == false)
            {
                return;
            }

            var catalog = rc.getCatalog();
            if (catalog != null)
            {
                var info = rc.getPDFXInfo();
                destinations.pdf.primitives.PrimitiveArrayExpandable outputIntents =
                        new destinations.pdf.primitives.PrimitiveArrayExpandable();

                destinations.pdf.primitives.PrimitiveDictionary outputIntentsEntry =
                        new destinations.pdf.primitives.PrimitiveDictionary();

                outputIntentsEntry.addEntry(destinations.pdf.Names.TYPE, destinations.pdf.Names.OUTPUT_INTENT);
                outputIntentsEntry.addEntry(destinations.pdf.Names.S, destinations.pdf.Names.GTS_PDFX);
                outputIntentsEntry.addEntry(destinations.pdf.Names.INFO,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.info));
                outputIntentsEntry.addEntry(destinations.pdf.Names.OUTPUT_CONDITION_IDENTIFIER,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.outputConditionIdentifier));
                outputIntentsEntry.addEntry(destinations.pdf.Names.OUTPUT_CONDITION,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.outputCondition));
                outputIntentsEntry.addEntry(destinations.pdf.Names.REGISTRY_NAME,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.registryName));

                // The profile stream takes its own object number; N of 4 declares four colour
                // components.
                var colorProfileStream =
                        new destinations.pdf.PDFDictionaryWithStream(rc.getNext());

                colorProfileStream.addEntry(destinations.pdf.Names.N,
                        new destinations.pdf.primitives.PrimitiveInteger(4));

                string colorProfileFileName = info.colorProfileFileName;
                // The profile file is copied in 1024-byte chunks into memory. On any failure a
                // severe message is logged, and the stream is still queued and referenced, only
                // without the profile data.
                if (StringHelper.empty(colorProfileFileName) == false)
                {
                    try
                    {
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();

                        byte[] data = new byte[1024];
                        System.IO.FileStream fin = new System.IO.FileStream(colorProfileFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        var size = 0;
                        while ((size = fin.Read(data, 0, data.Length)) > 0)
                        {
                            ms.Write(data, 0, size);
                        }
                        fin.Close();
                        byte[] contentBytes = ms.ToArray();
                        if (contentBytes != null)
                        {
                            Logger.getLogger().info("uncompressed size of color profile file is " + contentBytes.Length);
                        }
                        colorProfileStream.append(contentBytes);
                    }
                    catch (Exception ex)
                    {
                        Logger.getLogger().severe("failed to read color profile from file " + colorProfileFileName + " PDF will be corrupted [" + ex.Message + "]");
                    }
                }

                if (colorProfileStream != null)
                {
                    rc.getCatalog().addUnwrittenObject(new destinations.pdf.RenderedObject(rc, colorProfileStream));
                    outputIntentsEntry.addEntry(destinations.pdf.Names.DESTOUTPUTPROFILE, new destinations.pdf.primitives.IndirectReference(colorProfileStream));
                }

                outputIntents.add(outputIntentsEntry);
                // OutputIntents holds exactly one entry here.
                catalog.addEntry(destinations.pdf.Names.OUTPUT_INTENTS, outputIntents);

            }
        }

        /// <summary>
        /// For PDF/A output only, builds the same single-entry OutputIntents array with the PDF/A
        /// subtype, reusing the default colour profile where the context says it is in use.
        /// </summary>
        private void addPDFAOutputIntents(RenderingContext rc)
        {
            if (rc.getCreatingPDFAFile() == false)
            {
                return;
            }

            var catalog = rc.getCatalog();
            if (catalog != null)
            {
                var info = rc.getPDFAInfo();
                destinations.pdf.primitives.PrimitiveArrayExpandable outputIntents =
                        new destinations.pdf.primitives.PrimitiveArrayExpandable();

                destinations.pdf.primitives.PrimitiveDictionary outputIntentsEntry =
                        new destinations.pdf.primitives.PrimitiveDictionary();

                outputIntentsEntry.addEntry(destinations.pdf.Names.TYPE, destinations.pdf.Names.OUTPUT_INTENT);
                outputIntentsEntry.addEntry(destinations.pdf.Names.S, destinations.pdf.Names.GTS_PDFA1);
                outputIntentsEntry.addEntry(destinations.pdf.Names.INFO,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.info));
                outputIntentsEntry.addEntry(destinations.pdf.Names.OUTPUT_CONDITION_IDENTIFIER,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.outputConditionIdentifier));
                outputIntentsEntry.addEntry(destinations.pdf.Names.OUTPUT_CONDITION,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.outputCondition));
                outputIntentsEntry.addEntry(destinations.pdf.Names.REGISTRY_NAME,
                        new destinations.pdf.primitives.PrimitiveString(catalog, info.registryName));
                // With the default profile, DestOutputProfile points by object number to the
                // colour space stream already known to the context, and no new stream is created.
                if (rc.getUsingDefaultColorProfile() == true)
                {
                    outputIntentsEntry.addEntry(destinations.pdf.Names.DESTOUTPUTPROFILE, new destinations.pdf.primitives.IndirectReferenceStub(rc.getColorSpaceStreamObjectNumber()));
                }
                else
                {
                    var colorProfileStream =
                            new destinations.pdf.PDFDictionaryWithStream(rc.getNext());

                    colorProfileStream.addEntry(destinations.pdf.Names.N,
                            new destinations.pdf.primitives.PrimitiveInteger(4));

                    // When the info or its file name is null, the stream is queued with no profile
                    // data.
                    if (info != null && info.color_profile_file_name != null)
                    {
                        try
                        {
                            System.IO.MemoryStream ms = new System.IO.MemoryStream();

                            byte[] data = new byte[1024];
                            System.IO.FileStream fin = new System.IO.FileStream(info.color_profile_file_name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                            var size = 0;
                            while ((size = fin.Read(data, 0, data.Length)) > 0)
                            {
                                ms.Write(data, 0, size);
                            }
                            fin.Close();
                            byte[] contentBytes = ms.ToArray();
                            if (contentBytes != null)
                            {
                                Logger.getLogger().info("uncompressed size of color profile file is " + contentBytes.Length);
                            }
                            colorProfileStream.append(contentBytes);
                        }
                        catch (Exception ex)
                        {
                            Logger.getLogger().severe("failed to read color profile from file " + info.color_profile_file_name + " PDF will be corrupted [" + ex.Message + "]");
                        }
                    }
                    rc.getCatalog().addUnwrittenObject(new destinations.pdf.RenderedObject(rc, colorProfileStream));
                    outputIntentsEntry.addEntry(destinations.pdf.Names.DESTOUTPUTPROFILE, new destinations.pdf.primitives.IndirectReference(colorProfileStream));
                }

                outputIntents.add(outputIntentsEntry);
                catalog.addEntry(destinations.pdf.Names.OUTPUT_INTENTS, outputIntents);

            }
        }
        /// <summary>
        /// Ensures the context has an encryptor. When onlyMakeId is false it also builds and queues
        /// the /Encrypt dictionary. In both cases it builds the /ID array from the encryptor's
        /// document id.
        /// </summary>
        private void makeEncryptBlock(RenderingContext rc, bool onlyMakeId)
        {
            var encryptor = rc.getEncryptor();
            // Without an encryptor a standard security handler is created and stored in the
            // context, which is why getEncryptor further down can return it.
            if (encryptor == null)
            {
                encryptor = _rc.setEncryptor(destinations.pdf.StandardSecurityHandlerFactory.getHandler(_rc, _rc.getDocument()));
            }

            // The full /Encrypt dictionary is built only when the document is actually encrypted.
            if (onlyMakeId == false)
            {
                _encrypt_block = new destinations.pdf.PDFDictionary();
                _encrypt_block.addEntry(destinations.pdf.Names.FILTER, new destinations.pdf.primitives.Name("Standard"));
                _encrypt_block.addEntry(destinations.pdf.Names.V, new destinations.pdf.primitives.PrimitiveInteger(encryptor.getV()));
                _encrypt_block.addEntry(destinations.pdf.Names.O, new destinations.pdf.primitives.PrimitiveUnicodeString(encryptor.getO()));
                _encrypt_block.addEntry(destinations.pdf.Names.U, new destinations.pdf.primitives.PrimitiveUnicodeString(encryptor.getU()));
                _encrypt_block.addEntry(destinations.pdf.Names.LENGTH, new destinations.pdf.primitives.PrimitiveInteger(encryptor.getKeyLengthBits()));
                // The permissions value is cast to int before it is stored as /P.
                int p = (int)encryptor.getPEntry();

                _encrypt_block.addEntry(destinations.pdf.Names.P, new destinations.pdf.primitives.PrimitiveInteger(p));
                _encrypt_block.addEntry(destinations.pdf.Names.R, new destinations.pdf.primitives.PrimitiveInteger(encryptor.getR()));
                // The object number is assigned after all entries are added, and the dictionary is
                // then queued for the final flush.
                _encrypt_block.setNumber(rc.getNext());
                rc.getCatalog().addUnwrittenObject(new destinations.pdf.RenderedObject(rc, _encrypt_block));
            }
            // Both elements of the ID array carry the same document id bytes.
            m_idBlock = new destinations.pdf.primitives.PrimitiveArrayExpandable();
            byte[] document_id = rc.getEncryptor().getDocumentId();
            m_idBlock.add(new destinations.pdf.primitives.PrimitiveUnicodeString(document_id));
            m_idBlock.add(new destinations.pdf.primitives.PrimitiveUnicodeString(document_id));
        }

        /// <summary>
        /// Must be called before any other output: it stores the context that every write uses,
        /// then writes the header.
        /// </summary>
        public void initialise(RenderingContext rc)
        {
            _rc = rc;
            outputDocumentHeader();
        }

        /// <summary>
        /// Delegates to the catalog; endOfFile is passed through unchanged.
        /// </summary>
        public void writeUnwrittenObjects(bool endOfFile)
        {
            var catalog = _rc.getCatalog();
            catalog.writeUnwrittenObjects(endOfFile);
        }

        /// <summary>
        /// Finishes the file in a fixed order: extra objects are queued, the catalog and Info
        /// objects are made, the encryption or ID data is made, everything is flushed, and then the
        /// xref table and trailer are written.
        /// </summary>
        public virtual void endPDFFile()
        {
            var catalog = _rc.getCatalog();
            addPDFXOutputIntents(_rc);
            addPDFAOutputIntents(_rc);
            addMathObjects(_rc);
            // The AcroForm holding the signature field is added only when digital signing is
            // enabled.
            if (UA2.SecurityEnableDigitalSigning == true)
            {
                makeAcroformObject(_rc);
            }
            // This runs after the OutputIntents and AcroForm entries have been added to the
            // catalog.
            catalog.makePDFObjects(_rc);
            makeInfoObject(_rc);

            bool encrypted = _rc.getDocument().getEncrypted();
            // An ID is produced for encrypted, PDF/X, PDF/A or signed output. For example, an
            // unencrypted PDF/A file gives onlyMakeId true, so only /ID is built and no /Encrypt
            // is written.
            if (encrypted == true || _rc.getCreatingPDFXFile() == true || _rc.getCreatingPDFAFile() == true || UA2.SecurityEnableDigitalSigning == true)
            {
                 bool onlyMakeId = !encrypted;
                makeEncryptBlock(_rc, onlyMakeId);
            }

            // writes out any unwritten objects not already written
            writeUnwrittenObjects(true);
            // The table is built only from objects already written, so it must follow the full
            // flush; trailer reads _section, so it must come after this call.
            crossReferenceTable(catalog);
            trailer(catalog);
            // Called only after the trailer has been written.
            catalog.deleteDeferredFile();
        }

        /// <summary>
        /// Fills an offset array indexed by object number from the catalog's written objects,
        /// records where the section begins, and writes it.
        /// </summary>
        private void crossReferenceTable(destinations.pdf.Catalog catalog)
        {
            int lastObjectWritten = 0;
            var writtenObjects = catalog.getWrittenObjects();
            _section = new destinations.pdf.CrossReferenceSection(writtenObjects.Count);
            var offsets = _section.getOffsets();

            foreach (destinations.pdf.RenderedObject obj in writtenObjects)
            {
                int i = obj.getObjectNumber();
                // An object number beyond the array is logged as severe rather than thrown, and
                // its offset is left unset.
                if (i >= offsets.Length)
                {
                    Logger.getLogger().severe("internal error: an object was created but not added to catalog, last written=" + lastObjectWritten);
                }
                else
                {
                    offsets[obj.getObjectNumber()] = obj.getOffset();
                    lastObjectWritten = obj.getObjectNumber();
                }
            }

            // The start address is the current output offset taken before the section is written,
            // which is the value startxref must point to.
            _section.setStartAddress(_rc.getOffset());
            output(_section);
        }

        /// <summary>
        /// Writes the trailer dictionary (Size, Info, optional Encrypt and ID, Root), followed by
        /// startxref and the end-of-file marker.
        /// </summary>
        private void trailer(destinations.pdf.Catalog catalog)
        {
            const char nl = '\n';
            const char space = ' ';

            try
            {
                _rc.write("trailer" + nl + "<<" + nl);
                destinations.pdf.Names.SIZE.writeAsPDF(_rc);
                _rc.write(destinations.pdf.Bytes.SPACE);
                // /Size is the section's entry count, written through PDFReal.getBytes.
                destinations.pdf.PDFReal.getBytes(_rc, _section.getCountOfEntries());
                _rc.write(destinations.pdf.Bytes.CR);

                destinations.pdf.Names.INFO.writeAsPDF(_rc);
                _rc.write(destinations.pdf.Bytes.SPACE);
                infoBlock.getReference(_rc);
                _rc.write(destinations.pdf.Bytes.CR);

                if (_encrypt_block != null)
                {
                    destinations.pdf.Names.ENCRYPT.writeAsPDF(_rc);
                    _rc.space();
                    _encrypt_block.getReference(_rc);
                    _rc.write(destinations.pdf.Bytes.CR);
                }

                if (m_idBlock != null)
                {
                    destinations.pdf.Names.ID.writeAsPDF(_rc);
                    _rc.write(destinations.pdf.Bytes.SPACE);
                    m_idBlock.writeAsPDF(_rc);
                    _rc.write(destinations.pdf.Bytes.CR);
                }
                destinations.pdf.Names.ROOT.writeAsPDF(_rc);
                _rc.write(destinations.pdf.Bytes.SPACE);
                catalog.getReference(_rc);

                _rc.write(nl + ">>" + nl + "startxref" + nl);

                // startxref repeats the start address recorded by crossReferenceTable.
                destinations.pdf.PDFReal.getBytes(_rc, _section.getStartAddress());

                _rc.write(nl + "%%EOF" + nl);
            }
            catch (Exception ex)
            {
                // Any failure while writing the trailer is wrapped in an IbexException.
                throw new IbexException(ex);
            }
        }

        /// <summary>
        /// Builds an AcroForm with the context's digital signature field as its only field. It
        /// gives the form a fallback-font default appearance and font resources, links the form
        /// from the catalog, and queues the form and the field for writing.
        /// </summary>
        public void makeAcroformObject(RenderingContext rc)
        {
            var acroform = new destinations.pdf.PDFDictionary();
            acroform.setNumber(rc.getNext());

            destinations.pdf.Catalog catalog = rc.getCatalog();

            destinations.pdf.primitives.PrimitiveArrayExpandable fields = new destinations.pdf.primitives.PrimitiveArrayExpandable();

            var field = rc.getDigitalSignatureField();
            fields.add(new destinations.pdf.primitives.IndirectReference(field));
            acroform.addEntry(destinations.pdf.Names.FIELDS, fields);

            destinations.pdf.primitives.PrimitiveDictionary resources = new destinations.pdf.primitives.PrimitiveDictionary();

            // The default appearance string is "/" plus the font's unique name plus " 0 Tf 0 g";
            // for a font named X this gives "/X 0 Tf 0 g".
            var font = rc.getFont(rc.getFallbackFontHandle());
            StringBuilder da = new StringBuilder("/");

            da.Append(font.getUniqueName());
            da.Append(" 0 Tf 0 g");

            var ddd = new destinations.pdf.primitives.PrimitiveString(acroform, da.ToString());

            // The font is added to the document's field font set, unwritten fonts are pushed to
            // the object list, and the set's dictionary becomes /DR /Font.
            var m_fontsUsed = rc.getDocument().getFontsUsedInFields();
            m_fontsUsed.addFont(font);
            m_fontsUsed.writeUnwrittenFontsToObjectList(rc);

            resources.addEntry(destinations.pdf.Names.FONT, m_fontsUsed.makeDictionary(rc));
            acroform.addEntry(destinations.pdf.Names.DR, resources);

            var defaultTextExtents = new destinations.pdf.primitives.PrimitiveString(acroform, "/" + font.getUniqueName() + " 0 Tf 0 g ");

            acroform.addEntry(destinations.pdf.Names.DA,  ddd);
            // The catalog points to the form indirectly, and both the form and the field are
            // queued so that the final flush writes them.
            rc.getCatalog().addEntry(destinations.pdf.Names.ACROFORM, new destinations.pdf.primitives.IndirectReference(acroform));

            catalog.addUnwrittenObject(new destinations.pdf.RenderedObject(rc, acroform));
            catalog.addUnwrittenObject(new destinations.pdf.RenderedObject(rc, field));
        }

        /// <summary>
        /// Queues each of the catalog's math objects for writing; a null or empty collection queues
        /// nothing.
        /// </summary>
        private void addMathObjects(RenderingContext rc)
        {
            var catalog = rc.getCatalog();
            var objs = catalog.getMathObjects();
            if (objs != null && objs.size() > 0)
            {
                foreach (destinations.pdf.PDFObject next in objs)
                {
                    catalog.addUnwrittenObject(new destinations.pdf.RenderedObject(rc, next));
                }
            }
        }

        /// <summary>
        /// Returns the context stored by initialise, which is null before initialise is called.
        /// </summary>
        public RenderingContext getRC()
        {
            return _rc;
        }
    }
}
