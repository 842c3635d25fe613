using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> The role property <br/>
    /// Valid Element Types : fo:title-marker fo:bidi-override</summary>
    internal class RoleProperty : Property {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("role"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 2; }		

        /// <summary> Set the initial value for the RoleProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // Default "none", shared with getDefault below. Change both together, or a freshly
            // initialised property and a default lookup would disagree.
            setSpecified(rc,  "none");
        }

        /// <summary>
        /// Get the default value for the RoleProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // Same literal as initialise. Unlike the speak properties, this class supplies a
            // static default that callers can read.
            return "none";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - RoleProperty
        /// </summary>
        public RoleProperty(RenderingContext rc):base(rc) { }
    }
}
