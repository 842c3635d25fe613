using System;
using ibex4.exceptions;
using ibex4.utils;
using ibex4.renderer;
using ibex4.properties.bases;
using ibex4.constants;
using ibex4.interfaces;
using BorderWidthLengthConditionalProperty = ibex4.properties.compound.BorderWidthLengthConditionalProperty;

namespace ibex4.properties.generated {
    /// <summary>
    /// Adds only a name and an id to Property, so parsing and the initial value come from the base
    /// class. getName returns the same string as the static getPropertyName, so instance and type
    /// lookups agree.
    /// </summary>
    internal class VolumeProperty : Property {
        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
        public static string getPropertyName() { return ("volume"); }	

        /// <summary>
        /// Specifies the style id
        /// </summary>	
        /// <returns>Integer</returns>				
        public override short getId() { return 25; }		

        /// <summary>
        /// Specifies the style name
        /// </summary>
        /// <returns>String</returns>				
    
        public override String getName() { return getPropertyName() ; }
    
        /// <summary>
        /// Constructor - VolumeProperty
        /// </summary>
        public VolumeProperty(RenderingContext rc):base(rc) { }
    }
}
