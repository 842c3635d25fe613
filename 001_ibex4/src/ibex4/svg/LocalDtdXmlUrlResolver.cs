/*
 * Resolves external XML resources for parsing, answering with an empty stream for any URI
 * registered through AddDtd or containing "-//", and otherwise asking the standard URL resolver,
 * whose failures also turn into an empty stream.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Permissions;
using System.Security.Policy;
using System.Xml;

using System.Drawing.Text;
using System.Drawing.Imaging;

namespace ibex4.svg {
    class LocalDtdXmlUrlResolver : XmlUrlResolver {
        private Hashtable _known_dtds = new Hashtable();

        private Hashtable _ignore_patterns = new Hashtable();

        public LocalDtdXmlUrlResolver() {
        }

        public void AddDtd(string publicIdentifier, string localFile) {
            // Hashtable.Add throws if the same public identifier is registered twice.
            _known_dtds.Add(publicIdentifier, localFile);
        }

        public override object GetEntity(System.Uri absoluteUri, string role, Type ofObjectToReturn) {

            if (absoluteUri != null && _known_dtds.ContainsKey(absoluteUri.AbsoluteUri)) {
                return Stream.Null;
            } else if (absoluteUri != null && absoluteUri.AbsoluteUri.IndexOf("-//") > -1) {
                return Stream.Null;
            } else {
                // Starts as Stream.Null so that any exception from the base lookup still returns
                // an empty stream.
                object stream = Stream.Null;
                try {
                    stream = base.GetEntity(absoluteUri, role, ofObjectToReturn);
                } catch (Exception) {
                    // no need to do anything
                }
                return stream;
            }
        }

    }
}
