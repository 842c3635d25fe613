/*
 * Adapts a block with block-level children to the splitting helper. It exposes the block's
 * children by count, index, first element and removal of the first element. Subclasses supply the
 * cloning and the type-specific solution.
 */
using ibex4.logical;
using ibex4.renderer;
using ibex4.constants;
using ibex4.layout;

namespace ibex4.formattingobjects
{

internal abstract class SolutionHelperAdaptor_BlockWithBlockLevelChildren : SolutionHelperAdaptor
{
	/// <summary>
	/// Holds the same object that is passed to the base constructor, typed to reach the child-list
	/// methods.
	/// </summary>
	private BlockWithBlockLevelChildren _block_w_block_level_children;

	public SolutionHelperAdaptor_BlockWithBlockLevelChildren(BlockWithBlockLevelChildren cell) : base(cell)
	{
		_block_w_block_level_children = cell;
	}

	public override int getChildElementsSize()
	{
		return _block_w_block_level_children.getCountOfChildren();
	}

	public override ObjectWithAttributes getChildElementAt(int index)
	{
		return _block_w_block_level_children.getAt(index);
	}

	public override bool empty()
	{
		return _block_w_block_level_children.empty();
	}

	public override ObjectWithAttributes first()
	{
		// An empty block yields null instead of calling first on an empty list.
		if (_block_w_block_level_children.empty())
		{
			return null;
		}
		return _block_w_block_level_children.first();
	}

	public override ObjectWithAttributes remove_first()
	{
		// remove_first returns null for a null or empty block, so callers can loop until they get
		// null.
		if (_block_w_block_level_children == null || _block_w_block_level_children.empty())
		{
			return null;
		}
		return (ObjectWithAttributes)_block_w_block_level_children.remove_first();
	}

	public override bool getTypeCannotBeSplit(ObjectWithAttributes obj)
	{
		// Floats are kept whole, and every other child type may be split.
		if (obj is FOFloatBase)
		{
			return true;
		}
		return false;
	}

}

}
