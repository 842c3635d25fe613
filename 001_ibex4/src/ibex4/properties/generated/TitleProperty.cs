using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> (XSLFO2) A copy of the 'title' attribute of the element node that generated the page-sequence or flow, for use by processors as a title (as in, XSL-GENERIC, full pagination, and hyperlink processors <br/>
    /// Valid Element Types : all</summary>
    internal class TitleProperty : StringProperty, NotParseable {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("title"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 266; }		

        /// <summary> Set the initial value for the TitleProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // Starts as an empty string. getDefault returns the same value, so both must change
            // together or the initial value and the reported default diverge.
            setSpecified(rc,  "");
        }

        /// <summary>
        /// Get the default value for the TitleProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // Must equal the value initialise sets. The class implements NotParseable in addition
            // to deriving from StringProperty.
            return "";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - TitleProperty
        /// </summary>
        public TitleProperty(RenderingContext rc):base(rc) { }
    }
}
