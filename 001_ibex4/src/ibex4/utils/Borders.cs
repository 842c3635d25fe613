/*
 * Border widths, styles and colours for the four sides, linked through next into a chain in which
 * each node carries a column_offset. Clone copies the whole chain. The max getters scan every
 * node, while the per-column getters return the first node whose offset matches, falling back to
 * 0, none or null when no node matches.
 */
using System;
using ibex4.constants;
using ibex4.color;
namespace ibex4.utils
{
class Borders : ICloneable
  {
    /// <summary>
    /// Matched against colno by the per-column getters. If two nodes share an offset, the first one
    /// wins.
    /// </summary>
    public int column_offset;
    public int width_top;
    public int width_bottom;
    public int width_left;
    public int width_right;
    public int width_start;
    public int width_end;
    /// <summary>
    /// Widths kept separately from the collapsed widths above. Only the *Uncollapsed max getters
    /// read them.
    /// </summary>
    public int width_top_uncollapsed;
    public int width_bottom_uncollapsed;
    public int width_left_uncollapsed;
    public int width_right_uncollapsed;
    public border_style style_top;
    public border_style style_bottom;
    public border_style style_left;
    public border_style style_right;
    public FOColour color_top;
    public FOColour color_bottom;
    public FOColour color_left;
    public FOColour color_right;
    /// <summary>
    /// All four start as unknown until something records where a collapsed border came from.
    /// </summary>
    public border_collapsed_from from_before = border_collapsed_from.unknown;
    public border_collapsed_from from_after = border_collapsed_from.unknown;
    public border_collapsed_from from_start = border_collapsed_from.unknown;
    public border_collapsed_from from_end = border_collapsed_from.unknown;
    public Borders next;
    /// <summary>
    /// MemberwiseClone copies colour references as they are, but next is cloned recursively, so the
    /// chain itself is not shared. Recursion depth equals the chain length.
    /// </summary>
    public object Clone()
    {
      if (next == null)
      {
        Borders c = (Borders) this.MemberwiseClone();
        return c;
      }
      else
      {
        Borders b = null;
        b = (Borders) this.MemberwiseClone();
        b.next = (Borders) this.next.Clone();
        return b;
      }
    }
    public void setBordersWidthsToZero()
    {
      this.width_top = 0;
      this.width_bottom = 0;
      this.width_left = 0;
      this.width_right = 0;
      this.width_start = 0;
      this.width_end = 0;
    }
    /// <summary>
    /// Compares all six widths, the four styles and the four colours, treating null colours as
    /// equal only to null. column_offset, the uncollapsed widths, the from_* fields and next are
    /// ignored. Passing a null other throws.
    /// </summary>
    public bool sameAs(Borders other)
    {
      if (other.width_top != this.width_top || other.width_bottom != this.width_bottom || other.width_left != this.width_left || other.width_right != this.width_right || other.width_end != this.width_end || other.width_start != this.width_start)
        return false;
      if (other.style_top != this.style_top || other.style_bottom != this.style_bottom || other.style_left != this.style_left || other.style_right != this.style_right)
        return false;
      if (this.color_top == null)
      {
        if (other.color_top != null)
          return false;
      }
      else if (!this.color_top.Equals(other.color_top))
        return false;
      if (this.color_bottom == null)
      {
        if (other.color_bottom != null)
          return false;
      }
      else if (!this.color_bottom.Equals(other.color_bottom))
        return false;
      if (this.color_left == null)
      {
        if (other.color_left != null)
          return false;
      }
      else if (!this.color_left.Equals(other.color_left))
        return false;
      if (this.color_right == null)
      {
        if (other.color_right != null)
          return false;
      }
      else if (!this.color_right.Equals(other.color_right))
        return false;
      return true;
    }
    /// <summary>
    /// A single node returns its own width, even a negative one. A chain starts from 0 and takes
    /// the maximum, so bottom widths of 2, 5 and 3 give 5.
    /// </summary>
    public int getMaxBorderWidthAfter()
    {
      if (this.next == null)
        return this.width_bottom;
      int width_bottom = 0;
      for (Borders next = this; next != null; next = next.next)
        width_bottom = System.Math.Max(width_bottom, next.width_bottom);
      return width_bottom;
    }
    public int getMaxBorderWidthAfterUncollapsed()
    {
      if (this.next == null)
        return this.width_bottom_uncollapsed;
      int borderWidthAfterUncollapsed = 0;
      for (Borders borders = this; borders != null; borders = borders.next)
        borderWidthAfterUncollapsed = System.Math.Max(borderWidthAfterUncollapsed, borders.width_bottom_uncollapsed);
      return borderWidthAfterUncollapsed;
    }
    public int getMaxBorderWidthBefore()
    {
      if (this.next == null)
        return this.width_top;
      int widthTop = 0;
      for (Borders borders = this; borders != null; borders = borders.next)
        widthTop = System.Math.Max(widthTop, borders.width_top);
      return widthTop;
    }
    public int getMaxBorderWidthBeforeUncollapsed()
    {
      if (this.next == null)
        return this.width_top_uncollapsed;
      int borderWidthBeforeUncollapsed = 0;
      for (Borders borders = this; borders != null; borders = borders.next)
        borderWidthBeforeUncollapsed = System.Math.Max(borderWidthBeforeUncollapsed, borders.width_top_uncollapsed);
      return borderWidthBeforeUncollapsed;
    }
    /// <summary>
    /// Walks the whole chain but checks only top, bottom, left and right; start and end widths are
    /// not considered.
    /// </summary>
    public bool getHasAnyNonZero()
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.width_top > 0 || borders.width_bottom > 0 || borders.width_left > 0 || borders.width_right > 0)
          return true;
      }
      return false;
    }
    /// <summary>
    /// A matching node whose top style is none gives 0 whatever its width, so a width of 4 with
    /// style none returns 0.
    /// </summary>
    public int getWidthTop(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
        {
          if (borders.style_top == border_style.none)
            return 0;
          return borders.width_top;
        }
      }
      return 0;
    }
    public int getWidthBottom(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
        {
          if (borders.style_bottom == border_style.none)
            return 0;
          return borders.width_bottom;
        }
      }
      return 0;
    }
    /// <summary>
    /// Unlike the top and bottom getters, left and right return the stored width without checking
    /// the style.
    /// </summary>
    public int getWidthLeft(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.width_left;
      }
      return 0;
    }
    public int getWidthRight(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.width_right;
      }
      return 0;
    }
    public border_style getStyleBefore(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.style_top;
      }
      return border_style.none;
    }
    public border_style getStyleAfter(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.style_bottom;
      }
      return border_style.none;
    }
    public border_style getStyleStart(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.style_left;
      }
      return border_style.none;
    }
    public border_style getStyleEnd(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.style_right;
      }
      return border_style.none;
    }
    public FOColour getColorBefore(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.color_top;
      }
      return (FOColour) null;
    }
    public FOColour getColorAfter(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.color_bottom;
      }
      return (FOColour) null;
    }
    public FOColour getColorStart(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.color_left;
      }
      return (FOColour) null;
    }
    public FOColour getColorEnd(int colno)
    {
      for (Borders borders = this; borders != null; borders = borders.next)
      {
        if (borders.column_offset == colno)
          return borders.color_right;
      }
      return (FOColour) null;
    }
  }
}
