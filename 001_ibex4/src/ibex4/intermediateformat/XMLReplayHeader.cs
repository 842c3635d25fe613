/*
 * Rebuilds the footnote-separator static-content subtree from the intermediate format at the
 * header's position, returning its root or null when the first element cannot be read.
 */
using ibex4.io;
using ibex4.formattingobjects;
using ibex4.renderer;
using ibex4.reading.ps;

namespace ibex4.intermediateformat{
	internal abstract class XMLReplayHeader {
		public static AbstractFlowOrStaticContent getNodesFromFootnoteSeparatorStaticContent(RenderingContext rc, IntermediateFormatHeader header){
			StaticContentReader static_content_reader = new StaticContentReader(rc, header);
			// Passing null makes initialise create a new FOStaticContent and push it on the
			// reader's context.
			AbstractFlowOrStaticContent root = static_content_reader.initialise(null);
			if(root == null){
				// The byte offset in the log locates where in the intermediate format the read
				// failed.
				ibex4.logging.Logger.getLogger().info("failed to read static-content(xsl-footnote-separator) from byte offset " + header.byte_offset);
				return root;
			}

			// read all the children up until the closing parent
			static_content_reader.advance(rc, int.MaxValue);
			return root;
		}
	}
}
