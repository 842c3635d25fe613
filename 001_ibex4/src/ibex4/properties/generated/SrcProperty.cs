using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> Source of a file (CSS3)
    /// Value: none | inherit | &lt;uri-specification&gt; [format( &lt;string&gt;)]? [&lt;uri-specification&gt; [format( &lt;string&gt;)]? ]* <br/>
    /// <br/>
    /// none: 
    /// The URI must not be accessed because the URI is not normally available on the local system, so an alternative or additional rule should be used. Sometimes there are multiple rules with the same family name, where some are used if remote fonts are allowed, but they are inaccessible on the local system. In such cases, the formats of the available font files differ and some fonts are loaded while others are not. 
    /// <br/>
    /// <uri-specification>: 
    /// Refer to a font representing font matching characteristics, as specified in this module. The URL should point to an object whose representation is a readable font file. 
    /// </uri-specification></summary>
    internal class SrcProperty : StringProperty {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("src"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 222; }		

        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - SrcProperty
        /// </summary>
        public SrcProperty(RenderingContext rc):base(rc) { }
    }
}
