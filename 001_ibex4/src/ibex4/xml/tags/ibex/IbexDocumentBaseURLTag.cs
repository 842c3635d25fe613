using ibex4.renderer;
using ibex4.logical;
using ibex4.collections;

using ibex4.logging;


namespace ibex4.xml.tags.ibex

{
    class IbexDocumentBaseURLTag : Tag
    {
        /** this is added to the document global section  so its value is passed on to the PDF file.
         */
        public override void start(RenderingContext rc, XMLContext context,
                ExtendedMap<string,string> attrs)
         {
           //this gets correction added to all link tags
           //i.e. it gets merged into relative links correctly
           //   BUT there is no way to turn this off   
           if( context.document != null)
           {  //lets not crash
              // A missing or empty value leaves the current base URL unchanged.
              string l =  attrs.get("value");
              if ((l != null) && (l.Length > 0)) 
              {
                  context.document.setPDFBaseURL(l);
              }

           }
         }
         /// <summary>
         /// The element has no content to finish, so end does nothing.
         /// </summary>
         public override void end(RenderingContext rc, XMLContext context)
         {
         }
    }
}
