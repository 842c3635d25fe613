using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary> border before style <br/>
    /// Valid Element Types : (all except display-elements)</summary>
    internal class BorderBeforeStyleProperty : ValidatingBorderStyleProperty {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("border-before-style"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 33; }		

        /// <summary> Set the initial value for the Border-before-styleProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        public override void initialise(RenderingContext rc) {
            // The initial value goes through the same setSpecified path as a value written in a
            // stylesheet, so the inherited validation sees it too. Keep the literal equal to the
            // one getDefault returns.
            setSpecified(rc,  "none");
        }

        /// <summary>
        /// Get the default value for the Border-before-styleProperty.
        /// </summary>
        /// <param name="rc">the rendering context.
        /// </param>
        /// <returns>the property's value.
        /// </returns>
        public static string getDefault(RenderingContext rc) { 
            // This is static, so callers can read the default without an instance, and the
            // rendering context is ignored. It returns the same "none" that initialise sets.
            return "none";
        }
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - BorderBeforeStyleProperty
        /// </summary>
        public BorderBeforeStyleProperty(RenderingContext rc):base(rc) { }
    }
}
