using System.IO;

using ibex4.renderer;
using ibex4.logical;
using ibex4.svg.xml;
using ibex4.utils;
using System;

using ibex4.formattingobjects;

namespace ibex4.svg {
    /// <summary>
    /// Entry-point for access to SVG functionality from the rest of the translator
    /// </summary>
    internal class Coordinator {

        /// <summary>
        /// object created and configured to provide context-information for the rendering of SVG-content 
        /// </summary>
        private SvgInfo _info;

        /// <summary>
        /// Constructor, starting a Coordinator for the SVG handling system
        /// </summary>
        /// <param name="rc">current rendering context, e.g. holding content from external CSS</param>
        /// <param name="containing_fo">FO containing this svg, for attributes of size etc</param>
        public Coordinator( RenderingContext rc, ObjectWithAttributes containing_fo) {
            // Each Coordinator gets its own SvgInfo and empty tree, which the loader fills, so one
            // instance handles one SVG.
            _info = new SvgInfo();
            _info.tree = new SvgTree();
            _info.containing_fo = containing_fo;
            _info.rc = rc;
        }

        /// <summary>
        /// Once we have a set of SVG-tokens, formatted into a tree of tag-tokens, this
        /// complete() method will handle the transformation of these tokens into the PGSL-
        /// output that we require.  
        /// 
        /// All that the rest of the system needs to know is that there are two entrypoints
        /// for SVG code, either inline or external:
        /// 
        ///    new Coordinator( RenderingContext rc, ObjectWithAttributes containing_fo).RenderFromURL( byte[] data, Uri baseUri, String url);
        /// 
        /// or 
        ///    new Coordinator( RenderingContext rc, ObjectWithAttributes containing_fo).RenderFromInlineString( string xml);
        /// 
        /// and the rest is "magic".
        /// </summary>
        public MemoryStream complete() {

            // once we have the full SVG tree, collect and set
            // up style-sheet rules for later implementation
            _info.tree.setupStyleSheets();

            // having build the tree, parsed it, etc, we can now
            // apply the inherited styles, eg to a <g>
            _info.tree.applyStyles();

            MemoryStream dest = new MemoryStream();
            // The renderer shares the same SvgInfo, which also holds the transparency flag,
            // resource usage and nested images read by the getters below.
            SvgRenderer renderer = new SvgRenderer( _info);
            // The output is written into a new stream that the caller receives and owns.
            renderer.render(_info.rc, _info.tree, dest);
            return dest;
            }

        public bool getUseTransparencyGroup( ) {
            // This reads state held in the shared SvgInfo, so it is meaningful only after one of
            // the Render methods has run.
            return _info.use_transparency_group;
            }

        /// <summary>
        /// complete the handling of SVG content from an external source for an FO retrieved from a URL.
        /// This comes from some FOs, notably MathML which mixes arbitrary namespaces in with its content.
        /// see 13.1 and 10.5
        /// </summary>
        /// <param name="data">raw byte-stream of SVG source data</param>
        /// <param name="baseUri">the Uri to use as a base for relative URLs</param>
        /// <param name="url">the URL the data was retrieved from</param>
        public MemoryStream RenderFromURL( byte[] data, Uri baseUri, string url) {
            LanguageSpecificSvgLoader loader = new LanguageSpecificSvgLoader( );

            // The baseUri is passed along so relative references inside the SVG can be resolved
            // against it.
            loader.loadTreeFromXML(_info, data, baseUri, url);

            // Loading must finish before complete(), because style-sheet setup and style
            // application work on the finished tree.
            return complete();
            }

        /// <summary>
        /// Complete the handling of SVG content from an external source for an FO retrieved from a
        /// string in its content
        /// This comes from a particular form of SVG and is mainly used for data from external systems
        /// so it is only distantly supported by fidelity, as it is not likely to appear in documentation.
        /// see 17.1
        /// </summary>
        /// <param name="xml">string of SVG source data</param>
        public MemoryStream RenderFromInlineString( string xml) {
            LanguageSpecificSvgLoader loader = new LanguageSpecificSvgLoader();

            // This overload has no base Uri, unlike the URL path.
            loader.loadTreeFromXML(_info, xml);

            return complete();
            }

        /// <summary>
        /// introspection method, answers with width in mps
        /// </summary>
        public int getWidthInMps() {
            // The outer size is taken from SvgInfo, so call this after loading, once the
            // containing FO and the SVG have supplied their sizes.
            return _info.getOuterWidth();
        }

        public int getHeightInMps() {
            return _info.getOuterHeight();
            }

        public ResourceUsage getResources() {
            return _info.resource_usage;
            }

        public ExtendedList<Object> getNestedImages() {
            return _info.nested_images;
            }
        }
    }
