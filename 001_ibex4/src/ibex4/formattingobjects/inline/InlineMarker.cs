/*
 * Base class for the markers placed at the start and end edges of an inline. At construction it
 * copies the owner's inline id and z-index, and it decides whether the start and end borders are
 * retained. A subclass override can force that, or else the owner's border conditionality must be
 * exactly "retain". The chainable helpers strip or move space, margin and padding properties on
 * the marker itself. The marker reports that it makes marks when it has a background, a border or
 * raw inline space, and for auto-width sizing it adds only its start border and padding.
 */
using System;
using ibex4.utils.columnwidthcalcs;
using ibex4.interfaces;
using ibex4.renderer;
using ibex4.constants;
namespace ibex4.formattingobjects.inline
{
  abstract class InlineMarker : InlineLevelNode
  {
    public int index;
    private bool _parent_inline_is_empty_or_contains_blocks;
    protected bool _retain_start_border;
    protected bool _retain_end_border;
    private long _parent_inline_id;
    /// <summary>
    /// May be null. The parent id then stays 0, the z-index is left as the base set it, and the
    /// retain flags come only from the overrides.
    /// </summary>
    protected FOInline _owner;
    public InlineMarker(RenderingContext rc, FOInline owner) : base(rc)
    {
      this._owner = owner;
      if (owner != null)
        this._parent_inline_id = owner.getInlineId();
      if (this._owner != null)
        this.z_index = owner.z_index;
      // This virtual call runs before any subclass constructor body, so an override must not
      // depend on subclass fields set there.
      if (this.getAlwaysRetainStartBorder())
      {
        this._retain_start_border = true;
      }
      else
      {
        if (this._owner != null && this._owner.GetHasProperty(Ids.BORDER_START_WIDTH))
        {
          // Only the exact string "retain" sets the flag. Any other conditionality, or no start
          // border on the owner, leaves it false.
          string specifiedWithUnits = this._owner.get(Ids.BORDER_START_WIDTH).get(Ids.CONDITIONALITY).getSpecifiedWithUnits();
          if ("retain".Equals(specifiedWithUnits))
            this._retain_start_border = true;
        }
      }
      if (this.getAlwaysRetainEndBorder())
      {
        this._retain_end_border = true;
      }
      else
      {
        // Returning early is harmless only because this is the last step of the constructor. Code
        // added below it would be skipped when the owner is null or has no end border.
        if (this._owner == null || !this._owner.GetHasProperty(Ids.BORDER_END_WIDTH))
          return;
        string specifiedWithUnits = this._owner.get(Ids.BORDER_END_WIDTH).get(Ids.CONDITIONALITY).getSpecifiedWithUnits();
        if ("retain".Equals(specifiedWithUnits))
          this._retain_end_border = true;
      }
    }
    protected virtual bool getAlwaysRetainStartBorder()
    {
      return false;
    }
    protected virtual bool getAlwaysRetainEndBorder()
    {
      return false;
    }
    public bool getRetainStartBorder()
    {
      return this._retain_start_border;
    }
    public bool getRetainEndBorder()
    {
      return this._retain_end_border;
    }
    public void setParentInlineId(long id)
    {
      this._parent_inline_id = id;
    }
    public long getParentInlineId()
    {
      return this._parent_inline_id;
    }
    public override void accept(IVisitor visitor)
    {
      visitor.visit(this);
    }
    /// <summary>
    /// True if the marker draws a background, has any border, or has non-zero raw start or end
    /// inline space. A marker with none of these makes no marks.
    /// </summary>
    public override bool getMakesMarks()
    {
      if (this.getHasBackgroundColorOrImage())
        return true;
      if (this.getHasAnyBorders())
        return true;
      if (this.inline_raw_space_start != 0 || this.inline_raw_space_end != 0)
        return true;
      return false;
    }
    /// <summary>
    /// Clears only the start-side properties that are present and returns this, so calls can be
    /// chained.
    /// </summary>
    public InlineMarker removeSpaceStartAttributes()
    {
      if (this.GetHasProperty(Ids.SPACE_START))
        this.setPropertyToNull(Ids.SPACE_START);
      if (this.GetHasProperty(Ids.MARGIN_LEFT))
        this.setPropertyToNull(Ids.MARGIN_LEFT);
      if (this.GetHasProperty(Ids.PADDING_LEFT))
        this.setPropertyToNull(Ids.PADDING_LEFT);
      return this;
    }
    public InlineMarker removeSpaceEndAttributes()
    {
      if (this.GetHasProperty(Ids.SPACE_END))
        this.setPropertyToNull(Ids.SPACE_END);
      if (this.GetHasProperty(Ids.MARGIN_RIGHT))
        this.setPropertyToNull(Ids.MARGIN_RIGHT);
      if (this.GetHasProperty(Ids.PADDING_RIGHT))
        this.setPropertyToNull(Ids.PADDING_RIGHT);
      return this;
    }
    /// <summary>
    /// Moves the left padding's specified text into space-end and forces that space's
    /// conditionality to "retain", then clears padding-left. The property must be set before it is
    /// read back, because the cast expects the stored property to be a SpaceEndProperty.
    /// </summary>
    public InlineMarker convertInlinePaddingLeftToMarkerSpaceAfter()
    {
      if (this.GetHasProperty(Ids.PADDING_LEFT))
      {
        this.setProperty(Ids.SPACE_END, this.get(Ids.PADDING_LEFT).getSpecifiedWithUnits());
        ibex4.properties.generated.SpaceEndProperty spaceEndProperty = (ibex4.properties.generated.SpaceEndProperty) this.get(Ids.SPACE_END);
        ibex4.properties.generated.SpaceRetainProperty retainProperty = (ibex4.properties.generated.SpaceRetainProperty) spaceEndProperty.get(Ids.CONDITIONALITY);
        retainProperty.set(ePropertyType.strng, "retain");
        this.setPropertyToNull(Ids.PADDING_LEFT);
      }
      return this;
    }
    /// <summary>
    /// Mirror of the method above: padding-right becomes a retained space-start, and padding-right
    /// is then cleared.
    /// </summary>
    public InlineMarker convertInlinePaddingRightToMarkerSpaceBefore()
    {
      if (this.GetHasProperty(Ids.PADDING_RIGHT))
      {
        this.setProperty(Ids.SPACE_START, this.get(Ids.PADDING_RIGHT).getSpecifiedWithUnits());
        ibex4.properties.generated.SpaceStartProperty spaceStartProperty = (ibex4.properties.generated.SpaceStartProperty) this.get(Ids.SPACE_START);
        ibex4.properties.generated.SpaceRetainProperty retainProperty = (ibex4.properties.generated.SpaceRetainProperty) spaceStartProperty.get(Ids.CONDITIONALITY);
        retainProperty.set(ePropertyType.strng, "retain");
        this.setPropertyToNull(Ids.PADDING_RIGHT);
      }
      return this;
    }
    public void setParentInlineIsEmptyOrContainsBlocks(bool arg)
    {
      this._parent_inline_is_empty_or_contains_blocks = arg;
    }
    public bool getParentInlineIsEmptyOrContainsBlocks()
    {
      return this._parent_inline_is_empty_or_contains_blocks;
    }
    /// <summary>
    /// Only maximum_width is filled, with the start border plus padding. The other AutoData fields
    /// keep their defaults.
    /// </summary>
    public override AutoData getCalculateAutoDataImpl(RenderingContext rc, int depth)
    {
      AutoData autoData = new AutoData();
      autoData.maximum_width = this.getBorderAndPaddingStart();
      return autoData;
    }
  }
}
