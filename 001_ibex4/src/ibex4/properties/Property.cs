/*
 * Holds one formatting property's value as specified text plus a type tag, and turns it into
 * numbers on demand for a given object in the tree. Each getter (getMps, getPts, getInteger,
 * getDouble, getString) first calls parseIfRequired, which expands expression values with a parser
 * and tries to turn plain strings into typed lengths, then converts according to _type. Relative
 * values are resolved by walking the parent chain of the ObjectWithAttributes passed in: em and
 * percentage values read a font size, width or height from an ancestor chosen by
 * getParentWhichCreatesAreas or getParentWhichIsHigherThanWhereWeInheritedPropertyFrom, and
 * setRefersTo picks which measure a percentage uses. Lengths come out as millipoints (mps, 1000
 * per point) or points, and most conversion failures in getMps, getPts and getInteger are logged
 * and replaced by fixed fallback values instead of being thrown.
 */
using System;
using System.Text;
using ibex4.color;
using ibex4.constants;
using ibex4.exceptions;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.interfaces;
using ibex4.logging;
using ibex4.logical;
using ibex4.parser;
using ibex4.properties.bases;
using ibex4.properties.generated;
using ibex4.regions;
using ibex4.renderer;
using ibex4.utils.helpers;

namespace ibex4.properties {
    /// <summary>
    /// Base class for concrete properties: subclasses supply getName and may override the hooks
    /// getId, get, initialise, getPercentageOf, getColor and postSetSortingOfMinOptMax.
    /// </summary>
    internal abstract class Property {

        // Property ids under the names their callers use; each is the id that Ids gives the property.
        public const short BACKGROUND_COLOR = Ids.BACKGROUND_COLOR;
        public const short BREAK_AFTER = Ids.BREAK_AFTER;
        public const short BREAK_BEFORE = Ids.BREAK_BEFORE;
        public const short CENTER_WINDOW = Ids.CENTER_WINDOW;
        public const short COLOR = Ids.COLOR;
        public const short DISPLAY_DOC_TITLE = Ids.DISPLAY_DOC_TITLE;
        public const short END_INDENT = Ids.END_INDENT;
        public const short EXTERNAL_DESTINATION = Ids.EXTERNAL_DESTINATION;
        public const short FIT_WINDOW = Ids.FIT_WINDOW;
        public const short FONT_FAMILY = Ids.FONT_FAMILY;
        public const short FONT_SIZE = Ids.FONT_SIZE;
        public const short FONT_STYLE = Ids.FONT_STYLE;
        public const short FONT_WEIGHT = Ids.FONT_WEIGHT;
        public const short HIDE_TOOLBAR = Ids.HIDE_TOOLBAR;
        public const short HIDE_WINDOW_UI = Ids.HIDE_WINDOW_UI;
        public const short ID = Ids.ID;
        public const short INDEX_KEY = Ids.INDEX_KEY;
        public const short INTERNAL_DESTINATION = Ids.INTERNAL_DESTINATION;
        public const short LEADER_LENGTH = Ids.LEADER_LENGTH;
        public const short LEADER_PATTERN = Ids.LEADER_PATTERN;
        public const short LEADER_PATTERN_WIDTH = Ids.LEADER_PATTERN_WIDTH;
        public const short PADDING_AFTER = Ids.PADDING_AFTER;
        public const short PADDING_BEFORE = Ids.PADDING_BEFORE;
        public const short PADDING_END = Ids.PADDING_END;
        public const short PADDING_START = Ids.PADDING_START;
        public const short PRINT_SCALING = Ids.PRINT_SCALING;
        public const short REF_ID = Ids.REF_ID;
        public const short RETRIEVE_CLASS_NAME = Ids.RETRIEVE_CLASS_NAME;
        public const short RETRIEVE_POSITION = Ids.RETRIEVE_POSITION;
        public const short SPACE_AFTER = Ids.SPACE_AFTER;
        public const short SPACE_BEFORE = Ids.SPACE_BEFORE;
        public const short SRC = Ids.SRC;
        public const short STARTING_STATE = Ids.STARTING_STATE;
        public const short START_INDENT = Ids.START_INDENT;
        /// <summary>
        /// From here on the local name differs from the Ids name it maps to, e.g. BORDER_BEFORE
        /// resolves to the before border width id and SPACE_BEFORE_ABSOLUTE to the margin-top id.
        /// </summary>
        public const short HIDE_MENU_BAR = Ids.HIDE_MENUBAR;
        public const short BORDER_BEFORE = Ids.BORDER_BEFORE_WIDTH;
        public const short BORDER_AFTER = Ids.BORDER_AFTER_WIDTH;
        public const short BORDER_START = Ids.BORDER_START_WIDTH;
        public const short BORDER_END = Ids.BORDER_END_WIDTH;
        public const short RETRIEVE_BOUNDARY_PAGE_SEQUENCE = Ids.RETRIEVE_BOUNDARY;
        public const short MIMETYPE = Ids.MIME_TYPE;
        public const short UF_NAME = Ids.NAME;
        public const short F_DESC = Ids.DESCRIPTION;
        public const short PDFA_UPDATE_CREATE_DATE = Ids.XMP_UPDATE_CREATION_DATE;
        public const short PDFA_UPDATE_MODIFY_DATE = Ids.XMP_UPDATE_MODIFICATION_DATE;
        public const short PDFA_UPDATE_PRODUCER = Ids.XMP_UPDATE_PRODUCER;
        public const short SPACE_BEFORE_ABSOLUTE = Ids.MARGIN_TOP;
        public const short SPACE_AFTER_ABSOLUTE = Ids.MARGIN_BOTTOM;
        public const short _width = Ids.INLINE_PROGRESSION_DIMENSION;
        public const short _column_width = Ids.COLUMN_WIDTH;
        public const short _table_layout = Ids.TABLE_LAYOUT;
        public const short _border_collapse = Ids.BORDER_COLLAPSE;
        public const short _border_separation = Ids.BORDER_SEPARATION;
        // the components of a space as SpaceSpecifier reads them: minimum, optimum, maximum, precedence, conditionality
        public const short WIDTH = Ids.MINIMUM;
        public const short SPACE = Ids.OPTIMUM;
        public const short CONDITIONALITY = Ids.MAXIMUM;
        public const short SPACE_PRECEDENCE = Ids.PRECEDENCE;
        public const short SPACE_RETAIN = Ids.CONDITIONALITY;
        // no property of the table carries it: Ids.MAX is past the last id, so no object has it
        public const short INSTREAM_SVG_SCALING_FACTOR = Ids.MAX;

        /// <summary>
        /// Specified text without its unit; the unit lives in _type, so "12pt" is held as "12" with
        /// type length_pt.
        /// </summary>
        private string _specified;             /* what has been set */
        /// <summary>
        /// Copy of the expression text taken at the first expansion, which parseIfRequired restores
        /// so it can parse again against each new container.
        /// </summary>
        private string _originalSpecified;             /* what has been set */
        public bool _readonly = false;
        protected ePropertyType _type = ePropertyType.unknown;
        /// <summary>
        /// Becomes expression once an expression has been seen and then stays so, which makes every
        /// later parseIfRequired restore and re-parse the saved text.
        /// </summary>
        protected ePropertyType _originalType = ePropertyType.unknown;
        /// <summary>
        /// Precision level of the shorthand that set this value, NOT_FROM_SHORTHAND when it was set
        /// directly; compared by createdByLowerPrecisionLevel.
        /// </summary>
        protected short _createdByShorthandLevel = PrecisionLevels.NOT_FROM_SHORTHAND;
        // In addition to the specified value, each property descendent may contain other
        // (probably calculated, such as "in mps) values
        // These could be calculated in a getter, but I find that this slows down the application too much

        private int _contentSize = 0;

        /// <summary>
        /// see setRefersTo
        /// </summary>
        protected ePercentRefersTo _percentRefersTo;

        public abstract string getName();
        /// <summary>
        /// Starts as a plain string with no specified text; the context argument is not stored.
        /// </summary>
        public Property(RenderingContext rc) {
            this._type = ePropertyType.strng;
        }
        public Property(ePropertyType type, string specified) {
            this._type = type;
            this._specified = specified;
        }

        /// <summary>
        /// When a property whose current type is expression receives a new value, the expression
        /// marker is kept in _originalType, so parseIfRequired keeps taking its re-expand branch; a
        /// property that was never an expression leaves _originalType as it was.
        /// </summary>
        public virtual void set(ePropertyType type, string specified) {
            if (this._type == ePropertyType.expression) {
                this._originalType = ePropertyType.expression;
            }
            this._type = type;
            this._specified = specified;
        }
        public void setReadOnly(bool b) {
            this._readonly = b;
        }

        /// <summary>
        /// The default true makes parseIfRequired try to turn string values into lengths or
        /// percentages; a subclass returning false keeps its words as strings.
        /// </summary>
        public virtual bool getParseResultsShouldBeNumeric() {
            return true;
        }
        /// <summary>
        /// if prop1 is to be set to e.g. 12pt and prop2 has previously been set to max 6 and min 3,
        /// this has to set prop2's max to 12 and min to 3
        /// </summary>
        /// <param name="rc"></param>
        public virtual void postSetSortingOfMinOptMax(RenderingContext rc, Property wasJustSet) {

        }
        /// <summary>
        /// 0 means this property has no id of its own; subclasses override it.
        /// </summary>
        public virtual short getId() {
            return 0;
        }
        public virtual void initialise(RenderingContext rc) {

        }
        /// <returns>the original setting</returns>
        public ePercentRefersTo setRefersTo(ePercentRefersTo refe) {
            // Returns the previous setting so a caller can restore it after a temporary change,
            // e.g. old = setRefersTo(width), compute, then setRefersTo(old).
            ePercentRefersTo refers = this._percentRefersTo;
            this._percentRefersTo = refe;
            return refers;
        }
        //throws IbexException
        public virtual Len getPercentageOf(ObjectWithAttributes container) {
            // The base version throws for any property that does not accept percentages; the
            // message carries the name and the specified text.
            throw new IbexException("property  '" + getName() + "' is set to '" + getSpecified() + "' but this property cannot be a percentage ");
        }
        public virtual Property get(short Id) {
            // Component lookup, used e.g. as get(Ids.LINE_HEIGHT).get(Ids.OPTIMUM) in getMps; the
            // base version throws BadPropertyAccessException.
            throw new BadPropertyAccessException(this.GetType());
        }
        public virtual bool getIsAuto(ObjectWithAttributes container) {
            // Case-sensitive exact match on the raw text, so "AUTO" or " auto" do not count as
            // auto.
            return "auto".Equals(this._specified);
        }
        public bool getIsAScalingConstant() {
            // True only when the text exactly equals one of the three ScalingConstants values;
            // null text is false.
            if (this._specified == null) {
                return false;
            }
            if (ScalingConstants.SCALE_TO_FIT.Equals(this._specified)) {
                return true;
            }
            if (ScalingConstants.SCALE_DOWN_TO_FIT.Equals(this._specified)) {
                return true;
            }
            if (ScalingConstants.SCALE_UP_TO_FIT.Equals(this._specified)) {
                return true;
            }
            return false;
        }
        public bool getIsInherit() {
            return "inherit".Equals(this._specified);
        }
        public bool getIsNormal() {
            return "normal".Equals(this._specified);
        }
        public bool getIsNone() {
            return "none".Equals(this._specified);
        }
        protected string getSpecified() {
            return this._specified;
        }
        public bool getSpecifiedEquals(string value) {
            // A null argument gives false even when _specified is also null.
            if (value == null) {
                return false;
            }
            return value.Equals(this._specified);
        }
        public string getSpecifiedWithUnits() {
            // Rebuilds the written form from text plus unit: "12" with length_pt gives "12pt",
            // "50" with percentage gives "50%". Types without a case here, such as length_mps,
            // number or strng, get no suffix, and a null _specified with a unit type gives the
            // suffix alone.
            StringBuilder stringBuffer = new StringBuilder();
            if (this._specified != null) {
                stringBuffer.Append(this._specified);
            }
            switch (this._type) {
                case ePropertyType.length_cm: {
                    stringBuffer.Append("cm");
                    break;
                }
                case ePropertyType.length_em: {
                    stringBuffer.Append("em");
                    break;
                }
                case ePropertyType.length_in: {
                    stringBuffer.Append("in");
                    break;
                }
                case ePropertyType.length_mm: {
                    stringBuffer.Append("mm");
                    break;
                }
                case ePropertyType.length_pc: {
                    stringBuffer.Append("pc");
                    break;
                }
                case ePropertyType.length_pt: {
                    stringBuffer.Append("pt");
                    break;
                }
                case ePropertyType.length_px: {
                    stringBuffer.Append("px");
                    break;
                }
                case ePropertyType.percentage: {
                    stringBuffer.Append("%");
                    break;
                }
            }
            return stringBuffer.ToString();
        }


        protected virtual bool propertyCanBeDependent() {
            return false;
        }
        public virtual void setSpecified(RenderingContext rc, string s) {
            this._specified = s;
        }

        public bool getIsReadOnly() {
            return this._readonly;
        }
        public void setSpecifiedInBaseOnly(string s) {
            // Writes the text without touching _type and without going through any subclass
            // override of setSpecified.
            this._specified = s;
        }
        public void setMps(int mps) {
            // Stores a millipoint count as text formatted with ByteHelper.NZFormat; getMps reads
            // it back with ToInt32, so setMps(12000) later yields 12000 mps and 12 points.
            this._type = ePropertyType.length_mps;
            this._specified = Convert.ToString(mps, ByteHelper.NZFormat);
        }

        /// <summary>
        /// Empty body: the getters' fallback branches call it to mark the spot, and it has no
        /// effect.
        /// </summary>
        protected void warnBadCall(string func) {
        }
        public short getShort(ObjectWithAttributes container) {
            // The int-to-short cast is unchecked by default, so values outside -32768..32767 wrap,
            // e.g. 40000 becomes -25536.
            int i = this.getInteger(container);
            short i2 = (short)i;
            return i2;
        }
        public int getInteger(ObjectWithAttributes container) {
            // Parses first, then accepts only the number and integer types; the text is read as a
            // double and truncated toward zero, so "3.7" gives 3 and "-2.5" gives -2. Every other
            // type returns 0.
            parseIfRequired(container);
            try {
                switch (this._type) {
                    case ePropertyType.number: {
                        return (int)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                    }
                    case ePropertyType.integer: {
                        return (int)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                    }
                    default: {
                        warnBadCall("getInteger");
                        return 0;
                    }
                }
            }
            catch (Exception ignore) {
                // A malformed number is logged together with the object's XML location and gives
                // 0.
                Logger.getLogger().severe("Could not convert property \"" + getName() + "\" value '" + this._specified + "' to a number, object location " + container.getXMLLocation());
                return 0;
            }
        }
        public double getDouble(ObjectWithAttributes container) {
            // Same types accepted as getInteger but without truncation; unlike getInteger, a
            // malformed number here is not caught and reaches the caller.
            parseIfRequired(container);
            switch (this._type) {
                case ePropertyType.number: {
                    double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                    return d;
                }
                case ePropertyType.integer: {
                    double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                    return d;
                }
            }
            warnBadCall("getDouble");
            return 0;
        }

        public int getMps(ObjectWithAttributes container, int contentSize) {
            // The content size stays in the field after this call, so later getMps(container)
            // calls on the same instance whose refers-to is content reuse it.
            this._contentSize = contentSize;
            return getMps(container);
        }

        protected ObjectWithAttributes getParentWhichCreatesAreas(ObjectWithAttributes container) {
            // Picks the object a percentage is measured against: a LogicalPage answers for itself,
            // the nonrotatable cases take the immediate parent, and otherwise the walk skips
            // ancestors marked AnObjectWhichDoesNotCreateAreas, returning null if the chain runs
            // out.
            if (container is LogicalPage) {
                return container;
            }
            ObjectWithAttributes owa = container.getParent();
            if (owa == null) {
                return null;
            }
            switch (this._percentRefersTo) {
                case ePercentRefersTo.nonrotatable_width:
                case ePercentRefersTo.nonrotatable_height: {
                        return owa;
                    }
            }

            while (owa != null && owa is AnObjectWhichDoesNotCreateAreas) {
                owa = owa.getParent();
            }
            return owa;
        }
        /// <summary>
        /// Every getter calls this before reading _specified as a number, and it may rewrite _type
        /// and _specified in place. id and ref-id properties are forced to strng and never go
        /// through the parser.
        /// </summary>
        public void parseIfRequired(ObjectWithAttributes container) {

            /**
             * Make sure id and ref-id are strng to stop infinite recursion in object model type based parser
             */
            if (this is IdProperty || this is RefIdProperty) {
                // there is an 'id' property ('Id') in strng, required for getting type safe enums from the string, no need to re-parse
                this._type = ePropertyType.strng;
            }
            //expand "x expression" to "x ..."
            else if (this._type == ePropertyType.expression) {
                // First expansion: keep the expression text so later calls can restore it, then
                // let the parser work on this property for this container.
                this._originalType = ePropertyType.expression;
                this._originalSpecified = this._specified;

                ParserBase parser = ParserFactory.make();
                parser.parse(container, this, this._specified);
            }
            //expand "x ...user defined code..." to "x 12pt" say
            else if (this._originalType == ePropertyType.expression) {
                // Later calls restore the saved expression and parse it again, so the result
                // follows whichever container is passed now, not the one used first.
                this._specified = this._originalSpecified;
                ParserBase parser = ParserFactory.make();
                parser.parse(container, this, this._specified);
            }
            // Colour values beginning with inherited-property-value are parsed on every call,
            // independent of the expression branches above.
            if (this is ColorInherit) {
                if (this._specified != null && this._specified.StartsWith("inherited-property-value")) {
                    ParserBase parser = ParserFactory.make();
                    parser.parse(container, this, this._specified);
                }
            }

            if (getParseResultsShouldBeNumeric()) {
                makeNumberFromString();
            }
        }

        protected void makeNumberFromString() {

            // Only strng values are tried; LengthPercentage.setIfLength may retype the property as
            // a length or percentage, and any exception it throws is swallowed so the value simply
            // stays a string.
            if (this._type != ePropertyType.strng) {
                return;
            }
            try {
                LengthPercentage.setIfLength(this, this._specified);
            }
            catch (Exception e) {
                //is fine normally, will signal error later
            }
        }




        /// <summary>
        /// Converts to millipoints, 1000 per point. Empty text, "auto", an expression the parser
        /// left unexpanded and types without a case all give 0, while any exception escaping the
        /// switch is logged and gives 12000, i.e. 12pt.
        /// </summary>
        public int getMps(ObjectWithAttributes container) {
            ObjectWithAttributes theObjectWhichHasSpecifiedAValueForThisProperty = null;

            int priorMps = 0;
            try {
                parseIfRequired(container);

                if (StringHelper.empty(this._specified)) {
                    return 0;
                }
                if ("auto".Equals(this._specified)) {
                    //this IS the template 'autosize' used e.g. to calculate the size of row heights. In other situaitons it would mean 'no size set'
                    return 0;
                }
                switch (this._type) {
                    case ePropertyType.expression: {
                            //has not been expanded, expansion not available in this context (at this time)
                            return 0;
                        }
                    case ePropertyType.length_cm: {

                            double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            // Conversion factor in millipoints per centimetre: 2.5cm gives 2.5 ×
                            // 28344.669921875 = 70861.67, truncated by the cast to 70861.
                            d = d * 28344.669921875d;
                            return (int)d;

                        }
                    case ePropertyType.length_in: {

                            double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            // 1in gives 72000 mps, i.e. 72pt.
                            d = d * 72000;
                            return (int)d;
                        }
                    case ePropertyType.length_mm: {

                            double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            // The millimetre factor is a tenth of the centimetre one: 10mm gives
                            // 28344.67, truncated to 28344.
                            d = d * 2834.467041015625d;
                            return (int)d;
                        }
                    case ePropertyType.length_pc: {

                            double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            // 1pc gives 12000 mps, i.e. 12pt.
                            d = d * 12000;
                            return (int)d;
                        }
                    case ePropertyType.length_pt: {
                            // msp's are 1000 * points
                            double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            d = d * 1000;
                            return (int)d;
                        }
                    case ePropertyType.length_px: {
                            double d = Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            // Each pixel counts as 750 mps, so 16px gives 12000, i.e. 12pt.
                            d = d * 750;
                            return (int)d;
                        }
                    case ePropertyType.length_mps: {
                            // Integer parse only: mps text with a decimal point throws, and the
                            // outer catch turns that into 12000.
                            int milliPoints = Convert.ToInt32(this._specified, ByteHelper.NZFormat);
                            return milliPoints;

                        }
                    case ePropertyType.length_em: {
                            // With no object to take a font size from, logs and assumes 12pt.
                            if (container == null) {
                                Logger.getLogger().severe("Getting property '" + this._specified + "' but container is null");
                                return 12000;
                            }
                            ObjectWithAttributes containerOfBiggestObject = null;

                            containerOfBiggestObject = container;
                            // An em font-size is measured against the area-creating ancestor's
                            // font size rather than against the object's own font size.
                            if (this is FontSizeProperty) {
                                containerOfBiggestObject = getParentWhichCreatesAreas(container);
                            }

                            priorMps = 0;
                            if (containerOfBiggestObject == null) {
                                // No such ancestor exists: assume 12pt as the base.
                                priorMps = 12000;
                            }
                            else {

                                Property fontSizeProperty = containerOfBiggestObject.get(PropertyId.font_size);
                                bool propertyIsSetSomewhere = false;
                                if (fontSizeProperty != null) {
                                    //normal case, or when the this object does have a font size set  ... e.g. a <b> might inherit from an <a> which in turn has font-size: 12pt
                                    for (ObjectWithAttributes containeForFontLookup = containerOfBiggestObject; containeForFontLookup != null; containeForFontLookup = containeForFontLookup.getParent()) {
                                        if (containeForFontLookup.getHasThisInstanceOfAProperty(fontSizeProperty)) {
                                            priorMps = containerOfBiggestObject.get(PropertyId.font_size).getMps(containeForFontLookup);
                                            propertyIsSetSomewhere = true;
                                            break;
                                        }
                                    }
                                }
                                // No holder was found in the chain: evaluate the font size against
                                // the chosen object itself.
                                if (!propertyIsSetSomewhere) {
                                    priorMps = containerOfBiggestObject.get(PropertyId.font_size).getMps(containerOfBiggestObject);
                                }

                            }
                            // Multiplier times base font size, truncated: "1.5" with a 12pt base
                            // gives 12000 × 1.5 = 18000.
                            priorMps = (int)(priorMps
                                    *
                                    Convert.ToDouble(this._specified, ByteHelper.NZFormat)
                            );
                            return priorMps;
                        }
                    case ePropertyType.percentage: {
                            // A null container, or no reference object found, leaves priorMps at
                            // 0, so the percentage then comes out as 0.
                            if (container != null) {
                                theObjectWhichHasSpecifiedAValueForThisProperty = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);

                                // For a percentage height whose reference is a normal-flow area
                                // inside a span inside the main reference area, the base is taken
                                // from that main reference area two levels up.
                                if (this._percentRefersTo == ePercentRefersTo.height
                                        && theObjectWhichHasSpecifiedAValueForThisProperty is NormalFlowReferenceArea
                                        && theObjectWhichHasSpecifiedAValueForThisProperty.getParent() is SpanReferenceArea
                                        && theObjectWhichHasSpecifiedAValueForThisProperty.getParent().getParent() is MainReferenceArea
                                ) {
                                    //inline table in spanish blocl has main rfference area as grandparent. 
                                    theObjectWhichHasSpecifiedAValueForThisProperty = theObjectWhichHasSpecifiedAValueForThisProperty.getParent().getParent();
                                }

                                if (theObjectWhichHasSpecifiedAValueForThisProperty != null) {
                                    switch (this._percentRefersTo) {
                                        case ePercentRefersTo.width: {
                                                // Width percentages use the reference object's
                                                // content width; a table row reporting 0 falls back
                                                // to its table body, and a body reporting 0 to its
                                                // table.
                                                priorMps = theObjectWhichHasSpecifiedAValueForThisProperty.content_ipd;
                                                if (priorMps == 0) {
                                                    if (theObjectWhichHasSpecifiedAValueForThisProperty is FOTableRow) {
                                                        FOTableBody tablebody = theObjectWhichHasSpecifiedAValueForThisProperty.getContainingTableBody();
                                                        priorMps = tablebody.content_ipd;
                                                        if (priorMps == 0) {
                                                            FOTable table = tablebody.getContainingTable();
                                                            priorMps = table.content_ipd;
                                                        }
                                                    }
                                                }
                                                break;
                                            }
                                        case ePercentRefersTo.height: {
                                                // Height percentages use the reference object's
                                                // allocated block-progression dimension.
                                                priorMps = theObjectWhichHasSpecifiedAValueForThisProperty.allocation_block_progression_dimension;
                                                break;
                                            }
                                        case ePercentRefersTo.line_height: {
                                                //MPS MILLIPOINTS 
                                                priorMps = theObjectWhichHasSpecifiedAValueForThisProperty.get(Ids.LINE_HEIGHT).get(Ids.OPTIMUM).getMps(theObjectWhichHasSpecifiedAValueForThisProperty);
                                                break;
                                            }

                                        case ePercentRefersTo.nonrotatable_width: {
                                                // On a logical page the nonrotatable area's width is
                                                // the base; for any other container the reference
                                                // object's content width is used.
                                                if (container is LogicalPage) {
                                                    //may not work for non margin-only %'s
                                                    LogicalPage logicalPage = (LogicalPage)container;
                                                    priorMps = logicalPage.nonrotateablearea.width;
                                                }
                                                else {
                                                    priorMps = theObjectWhichHasSpecifiedAValueForThisProperty.content_ipd;
                                                }
                                                break;
                                            }
                                        case ePercentRefersTo.nonrotatable_height: {
                                                // On a logical page the nonrotatable area's height
                                                // is the base; for any other container this branch
                                                // reads the reference object's content_ipd.
                                                if (container is LogicalPage) {
                                                    //may not work for non margin-only %'s
                                                    LogicalPage logicalPage = (LogicalPage)container;
                                                    //MPS ? MILLIPOINTS ;
                                                    priorMps = logicalPage.nonrotateablearea.height;
                                                }
                                                else {
                                                    priorMps = theObjectWhichHasSpecifiedAValueForThisProperty.content_ipd;
                                                }
                                                break;
                                            }
                                        case ePercentRefersTo.font_size: {
                                                //MPS MILLIPOINTS 
                                                priorMps = theObjectWhichHasSpecifiedAValueForThisProperty.get(PropertyId.font_size).getMps(theObjectWhichHasSpecifiedAValueForThisProperty);
                                                break;
                                            }
                                        case ePercentRefersTo.content: {
                                                // Base set earlier by getMps(container,
                                                // contentSize); after the warning a 0 base is still
                                                // used, giving 0.
                                                priorMps = this._contentSize;
                                                if (this._contentSize == 0) {
                                                    Logger.getLogger().warning("Use a content- dependent property with 0 content width");
                                                }
                                                break;
                                            }
                                        default: {
                                                // An unknown refers-to value returns 100 mps
                                                // directly, without applying the percentage.
                                                Logger.getLogger().severe("Unknown value of _percentRefersTo(" + this._percentRefersTo.ToString() + ")");
                                                return 100;
                                            }
                                    }
                                }
                            }
                            double theDouble = 0;
                            try {
                                // Percentage times base over 100, truncated by the cast: "25" with
                                // a base of 480000 mps gives 120000.
                                theDouble = priorMps * Convert.ToDouble(this._specified, ByteHelper.NZFormat) / 100;
                            }
                            catch (Exception e) {
                                // Percentage text that is not a number gives 100.
                                Logger.getLogger().warning("Cannot caculate percentage for attribute '" + getName() + "' for value '" + this._specified, e);
                                return 100;
                            }
                            return (int)theDouble;

                        }

                    default: {
                            // A number type whose text is exactly "0" is accepted as a zero
                            // length; every other unhandled type also returns 0 through
                            // warnBadCall.
                            if (this._type == ePropertyType.number && "0".Equals(this._specified)) {
                                return 0;
                            }
                            warnBadCall("getMps");
                            return 0;
                        }

                }
            }

            catch (Exception e) {
                Logger.getLogger().warning("error converting value '" + this._specified + "' of property '" + getName() + "' to a double", e);
                return 12000;
            }
        }
        public ePropertyType getType() {
            return this._type;
        }

        /// <summary>
        /// Converts to points as a float. Empty text gives 12, types without a case give 12, and
        /// any exception in parsing or conversion is logged and gives 12.
        /// </summary>
        public float getPts(ObjectWithAttributes container) {
            float priorPts = 0;
            try {
                parseIfRequired(container);
                if (StringHelper.empty(this._specified)) {
                    return 12;
                }
                switch (this._type) {
                    case ePropertyType.length_mps: {
                            priorPts = (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            // Millipoints divided by 1000: "12000" gives 12.
                            priorPts = priorPts / 1000;
                            break;
                        }
                    case ePropertyType.length_pt: {
                            priorPts = (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            break;
                        }
                    case ePropertyType.length_pc: {
                            priorPts = 12 * (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            break;
                        }
                    case ePropertyType.length_cm: {
                            // Each centimetre counts as 28.34467 points, so 2cm gives about 56.69.
                            priorPts = 28.34467f * (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            break;
                        }
                    case ePropertyType.length_mm: {
                            priorPts = 2.8344669921875f * (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            break;
                        }
                    case ePropertyType.length_in: {
                            priorPts = 72 * (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            break;
                        }
                    case ePropertyType.length_px: {
                            // A pixel counts as 0.75pt: 16px gives 750 × 16 / 1000 = 12.
                            priorPts = 750 * (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat);
                            priorPts = priorPts / 1000;
                            break;
                        }
                    case ePropertyType.length_em: {
                            if (container == null) {
                                Logger.getLogger().warning("internal error, getPts() container == null ");
                                priorPts = 12;
                            }
                            else {
                                // The em base comes from
                                // getParentWhichIsHigherThanWhereWeInheritedPropertyFrom and is
                                // itself read in points, which can recurse further up; "2" with a
                                // 10pt base gives 20.
                                ObjectWithAttributes containerOfBiggestObject = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);
                                if (containerOfBiggestObject == null) {
                                    priorPts = 12;
                                }
                                else {
                                    Property propertyFromContainer = containerOfBiggestObject.get(PropertyId.font_size);
                                    float barp = propertyFromContainer.getPts(containerOfBiggestObject);
                                    priorPts = (float)Convert.ToDouble(this._specified, ByteHelper.NZFormat) * barp;
                                }

                            }
                            break;
                        }
                    case ePropertyType.percentage: {
                            // Percentages in points are always taken of the reference object's
                            // font size, whatever _percentRefersTo holds: "150" with a 12pt base
                            // gives 18.
                            container = getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(container);

                            if (container == null) {
                                Logger.getLogger().severe("Getting property '" + this._specified + "' but container is null");
                                return 12;
                            }

                            float barp = 0;

                            Property fontSizeProperty = container.get(PropertyId.font_size);
                            barp = fontSizeProperty.getPts(container);
                            float priorPtsResult = 12;
                            try {
                                priorPtsResult = (float)(barp * Convert.ToDouble(this._specified, ByteHelper.NZFormat) / 100.0d);
                            }
                            catch (Exception e) {
                                Logger.getLogger().warning("Cannot caculate percentage for attribute '" + getName() + "' for value '" + this._specified, e);
                                // Percentage text that is not a number gives 100 here, not the 12
                                // used elsewhere in this method.
                                return 100;
                            }
                            return priorPtsResult;

                        }
                    default: {
                            warnBadCall("getPts");
                            priorPts = 12;
                            break;
                        }
                }
            }

            catch (Exception e) {
                Logger.getLogger().warning("error converting value '" + this._specified + "' of property '" + getName() + "' to a pts", e);
                return 12;
            }
            return priorPts;
        }

        /// <summary>
        /// For font-size, starts at the parent and keeps climbing while that ancestor's font_size
        /// is this very instance, i.e. where it was only inherited, so the base is the first
        /// ancestor holding a different font-size property; it can return null at the root. Every
        /// other property uses getParentWhichCreatesAreas.
        /// </summary>
        private ObjectWithAttributes getParentWhichIsHigherThanWhereWeInheritedPropertyFrom(ObjectWithAttributes container) {

            if (this is FontSizeProperty) {
                ObjectWithAttributes containerOfBiggestObject = null;
                if (container != null) {
                    containerOfBiggestObject = container.getParent();
                    if (container != null) {

                        Property sourceprop = containerOfBiggestObject.get(PropertyId.font_size);
                        while (this == sourceprop && containerOfBiggestObject != null) {
                            containerOfBiggestObject = containerOfBiggestObject.getParent();
                            if (containerOfBiggestObject != null)
                                sourceprop = containerOfBiggestObject.get(PropertyId.font_size);
                        }
                    }
                }
                return containerOfBiggestObject;
            }

            return getParentWhichCreatesAreas(container);
        }

        public void setPts(string s) {
            // Accepts only text longer than two characters that ends in "pt": "12pt" stores type
            // length_pt and text "12", while "pt", "12mm" or null are logged and leave the
            // property unchanged.
            if (s != null && s.Length > 2 && s.EndsWith("pt")) {
                this._type = ePropertyType.length_pt;
                this._specified = s.Substring(0, s.Length - "pt".Length);
            }
            else {
                Logger.getLogger().warning("Cannot set attribute '" + getName() + "' to a value which is not in points '" + s + "'");
            }
        }
        public virtual FOColour getColor(ObjectWithAttributes container) {

            // Base version for properties that are not colours: returns a transparent colour.
            warnBadCall("getColor");
            return ColorFactory.make(ColorInherit.TRANSPARENT);
        }
        protected Len getPercentageOfFontSizeOfParent(ObjectWithAttributes container) {
            // Reads the parent's font size in points but passes container as the evaluation
            // context; without a parent the value is left at Len's default.
            Len len = new Len();
            len.units = eUnits.PT;
            ObjectWithAttributes parent = container.getParent();
            if (parent != null) {
                len.value = parent.get(PropertyId.font_size).getPts(container);
            }
            return len;
        }
        protected Len getPercentageOfFontSizeOfThis(ObjectWithAttributes container) {
            Len len = new Len();
            len.units = eUnits.PT;
            if (container != null) {
                len.value = container.get(PropertyId.font_size).getPts(container);
            }
            return len;
        }


        protected Len getPercentageOfHeightOfThis(ObjectWithAttributes container) {
            // Height in mps from the object's allocated block-progression dimension; a null
            // container leaves the value unset.
            Len len = new Len();
            len.units = eUnits.MPS;
            if (container != null) {
                len.value = container.allocation_block_progression_dimension;
            }
            return len;
        }
        protected Len getPercentageOfHeightOfParent(ObjectWithAttributes container) {
            // container must not be null here, since getParent is called on it without a check.
            ObjectWithAttributes parent = container.getParent();
            Len len = new Len();
            len.units = eUnits.MPS;
            if (parent != null) {
                len.value = parent.allocation_block_progression_dimension;
            }
            return len;
        }

        protected Len getPercentageOfWidthOfParent(ObjectWithAttributes container) {
            // Skips at most one non-area-creating level, so a grandparent of that kind is still
            // used as it stands.
            ObjectWithAttributes parent = container.getParent();
            if (parent is AnObjectWhichDoesNotCreateAreas) {
                parent = parent.getParent();
            }

            Len len = new Len();
            len.units = eUnits.MPS;
            if (parent != null) {
                len.value = parent.allocation_ipd;
            }
            return len;
        }

        protected Len getPercentageWidthOfContainingBlock(ObjectWithAttributes container) {
            // Uses the nearest BlockLevelNode ancestor's allocated width; when none is found the
            // value is left unset.
            ObjectWithAttributes parent = container.getParent();
            while (parent != null && !(parent is BlockLevelNode)) {
                parent = parent.getParent();
            }
            Len len = new Len();
            len.units = eUnits.MPS;
            if (parent != null) {
                len.value = parent.allocation_ipd;
            }
            return len;
        }

        protected Len getPercentageContentWidthOfContainingBlock(ObjectWithAttributes container) {
            // Same ancestor search as getPercentageWidthOfContainingBlock, but the result is that
            // block's content width instead of its allocated width.
            ObjectWithAttributes parent = container.getParent();
            while (parent != null && !(parent is BlockLevelNode)) {
                parent = parent.getParent();
            }
            Len len = new Len();
            len.units = eUnits.MPS;
            if (parent != null) {
                len.value = parent.content_ipd;
            }
            return len;
        }

        protected void warnBadAttribute(string value, string replacement) {
            // Only logs; applying the replacement value is up to the caller.
            Logger.getLogger().warning("cannot set attribute '" + getName() + "' to value '" + value + "', possibly attribute needs units, using value '" + replacement + "'");
        }
        public void setFrom(Property rhs) {
            // Copies type and text only; refers-to, shorthand level, read-only flag and the saved
            // expression of this property stay as they were.
            this._type = rhs._type;
            this._specified = rhs._specified;
        }
        public void setCreatedByShorthandLevel(short creatorPrecisionLevel) {
            this._createdByShorthandLevel = creatorPrecisionLevel;
        }
        public short createdByShorthandLevel() {
            return this._createdByShorthandLevel;
        }
        public Int32 getPrecision() {
            // Same value as createdByShorthandLevel, widened to Int32.
            return this._createdByShorthandLevel;
        }
        public bool createdByLowerPrecisionLevel(Int16 otherLevel) {
            // Strictly lower: equal levels give false.
            if (this._createdByShorthandLevel < otherLevel) {
                return true;
            }
            return false;
        }
        public bool createdByShorthand() {
            return this._createdByShorthandLevel != PrecisionLevels.NOT_FROM_SHORTHAND;
        }
        public string getString(ObjectWithAttributes container) {

            // Returns the raw text for kinds that must not be parsed (NotParseable, src, title,
            // external destination, and proportional-column-width values of column-width); for the
            // rest it parses first and returns the possibly rewritten text, or "auto" on any
            // exception.
            if (this is NotParseable) {
                return this._specified;
            }
            else if (this is SrcProperty || this is TitleProperty) {
                return this._specified;
            }

            else if (this is ExternalDestinationProperty) {
                return this._specified;
            }

            else if (this is ColumnWidthProperty) {
                if (_specified != null && _specified.StartsWith("proportional-column-width")) {
                    return this._specified;
                }
            }
            try {
                // A plain string containing an opening parenthesis is retyped as an expression so
                // parseIfRequired hands it to the parser as a function call.
                if (this._type == ePropertyType.strng && _specified != null && _specified.IndexOf("(") > -1) {
                    _type = ePropertyType.expression;
                }
                parseIfRequired(container);
                return this._specified;
            }
            catch (Exception e) {
                return "auto";
            }
        }
    }
}
