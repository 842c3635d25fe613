/*
 * Table header node that adds only the name used in error messages; the rest of its behaviour
 * comes from the shared header-or-footer base. AreaStackWithTableHeaderCounter checks for this
 * type to tell when a walk is inside a header.
 */
using System;
using ibex4.logging;
using ibex4.destinations.pdf;
using ibex4.properties;
using ibex4.properties.generated;
using ibex4.destinations;
using ibex4.properties.compound;
using ibex4.interfaces;
using ibex4.collections;
using ibex4.exceptions;
using ibex4.visitors;
using ibex4.renderer;
using ibex4.formattingobjects.inline;
using ibex4.constants;

namespace  ibex4.formattingobjects.tables {

internal class FOTableHeader : FOTableHeaderOrFooter, System.ICloneable {

	public FOTableHeader(RenderingContext rc) : base(rc) {
	}

	public override string getDescriptionForErrorMessages() {
		return "table-header";
	}

}
}
