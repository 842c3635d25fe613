using System;
using ibex4.constants;
using ibex4.formattingobjects;
using ibex4.formattingobjects.tables;
using ibex4.logical;
using ibex4.properties;
using ibex4.properties.compound;
using ibex4.properties.generated;

namespace ibex4.utils
{
  /// <summary>
  /// Holds the space before or after a block as a range, a precedence and a retain flag. Clone
  /// copies fields shallowly, so _parent and other reference-type fields are shared with the copy.
  /// </summary>
  internal class SpaceSpecifier : ICloneable
  {
    RangeSpecifier _range = new RangeSpecifier();
    ObjectWithAttributes _parent = null;

    int _width = 0;
    string _precendenceToken = "";
    int _precedenceValue = 0;
    bool _retain = false;
    public bool space_attributes_exist = false;

    public SpaceSpecifier add(SpaceSpecifier rhs)
    {
      _range.add(rhs.getRange());
      return this;
    }
    /**
     * access internal RangeSpecifier
     */
    public RangeSpecifier getRange() { return _range; }

    public int getPrecedenceValue() { return _precedenceValue; }

    public Object Clone()
    {
      return this.MemberwiseClone();
    }

    /// <summary>
    /// A nonzero absolute space-after replaces the range with one fixed value and forces retain. A
    /// value of zero counts as unset.
    /// </summary>
    public static SpaceSpecifier fromAfter(BlockLevelNode block)
    {
      SpaceSpecifier result = new SpaceSpecifier();

      result.populateFromSpaceAfter(block);

      result._parent = block;

      int explicit_length = block.get(Property.SPACE_AFTER_ABSOLUTE).getMps(block);
      if (explicit_length != 0)
      {
	// set optimum, minimum and maximum to the same value, to force it
	result.getRange().set(explicit_length, explicit_length, explicit_length);
	result._retain = true;
      }

      return result;
    }

    /// <summary>
    /// Same as fromAfter, except that unretained space is still kept when the parent table cell has
    /// a border-before width above zero.
    /// </summary>
    public static SpaceSpecifier fromBefore(BlockLevelNode block)
    {
      SpaceSpecifier result = new SpaceSpecifier();
      result._parent = block;

      result.populateFromSpaceBefore(block);

      int explicit_length = block.get(Property.SPACE_BEFORE_ABSOLUTE).getMps(block);
      if (explicit_length != 0)
      {
	// set optimum, minimum and maximum to the same value, to force it
	result._range.set(explicit_length);
	result._retain = true;
      }

      if (! result._retain)
      {
	ObjectWithAttributes parent = block.getParent();
	if (parent != null) 
	{
	  // if this big block is a table-cell with 
	  //      a specified border-before-width, then we 'retain' this
	  //        otherwise it is discarded,

	  if (parent is FOTableCell)
	  {
	    FOTableCell cell = (FOTableCell)parent;
	    if (cell.getBorderBeforeWidth() > 0) result._retain = true;
	  }
	} 
      }

      return result;
    }

    #region set range values
    protected void setRange(RangeSpecifier s) { _range = s; }

    /// <summary>
    /// A null block gives a zero range. A split block's non-leading parts return early and leave
    /// the range as it was.
    /// </summary>
    public void populateFromSpaceBefore(BlockOrInlineLevelNode block)
    {
      if (block == null)
      {
	_range.set(0, 0, 0);
	return;
      }

      // BP 3.9.1 it should only take account of the 
      // space_before for the first block entered in an area
      if (block.getHasBeenSplit() && (! block.getIsLeadingPart()))
      {
	return; // there should be no space_before for split blocks
      }

      populateFromBlock(block, 
			Property.SPACE_BEFORE, 
			Property.SPACE_BEFORE_ABSOLUTE);
    }
    public void populateFromSpaceAfter(BlockOrInlineLevelNode block)
    {
      if (block == null)
      {
	_range.set(0, 0, 0);
	return;
      }

      // BP 3.9.1 it should only take account of the 
      // space_after for the last block entered in an area
      if (block.getHasBeenSplit() && (! block.getIsTrailingPart()))
      {
	return; // there should be no space_after for split blocks
      }

      populateFromBlock(block, 
			Property.SPACE_AFTER, 
			Property.SPACE_AFTER_ABSOLUTE);
    }

    /**
     * get the range, and precedence values from a block-level node
     *   since the process for 'after' and 'before' are identical, this
     *   code is not duplicated here
     */
    public virtual 
	void populateFromBlock(BlockOrInlineLevelNode block, 
			       short baseId, short absoluteId)
    {
      _width = block.allocation_ipd;

      short property_id = baseId;
      
      // The absolute property is read only when the relative one is absent. When both are absent,
      // the relative id is read and its default applies.
      bool absolute_exists = block.GetHasProperty(absoluteId);
      bool relative_exists = block.GetHasProperty(baseId);
      space_attributes_exist = relative_exists || absolute_exists;

      if ((absolute_exists) && (!relative_exists))
        property_id = absoluteId;

      // default space values as per spec
      
      int w = 0;
      int c = 0;
      int s = 0;

      // attributes will return their default values correctly
      // space_before and space_after return defaults where absent
      Property r = block.get(property_id);

      // For a compound space, the three components are read separately. Retain changes only when
      // space-retain is not auto, and an integer precedence is read only when it is neither forced
      // nor auto.
      if (r is Space)
      {
	w = r.get(Property.WIDTH).getMps(block);
	s = r.get(Property.SPACE).getMps(block);
	c = r.get(Property.CONDITIONALITY).getMps(block);
	
	// (Discard | Retain - see 5.9.4) default Discard for resolve-space-subtractable-conditionality, 
	// Retain for resolve-area-subtractable-conditionality

	// space-precedence : integer | "force"
	SpacePrecedenceProperty prec = (SpacePrecedenceProperty)r.get(Property.SPACE_PRECEDENCE);

	if (prec.getIsForced())
	  _precendenceToken = "force";
	else if (! prec.getIsAuto(block))
	{
	  // should evaluate it , for forced spaces, since we may rely
	  //    on this value later on
	  _precedenceValue = prec.getInteger(block);
	}
	
	// space-retain : auto | retain | discard
	SpaceRetainProperty spacerefactor = (SpaceRetainProperty)r.get(Property.SPACE_RETAIN);
	if (! spacerefactor.getIsAuto(block))
	{
	  _retain = spacerefactor.getSpecifiedEquals("retain");
	}
      }
      else 
      {
	// length | % | auto
	if (r.getIsAuto(block))
	{
	  // A plain length or auto sets all three values the same, and that space is always retained.
	  w = s = c = 0;
	} 
	else 
	{
	  int l = r.getMps(block);
	  w = s = c = l;
	}
				  
	// they are always retained.
	_retain = true;
      }

      _range.set(w, s, c);
      _range.normalise();
    }

    /**
     * check for nonspace and forcedness
     */

    public virtual bool getIsForced() { return "force".Equals(_precendenceToken); }

    /// <summary>
    /// Space is discarded at the top of a reference area unless it was marked retained.
    /// </summary>
    public bool getDiscardAtTopOfReferenceArea() { return !_retain; }
    #endregion

    public void subtract(int value)
    {
      _range.subtract(value);
    }
  }
}
