using ibex4.formattingobjects;
using ibex4.formattingobjects.inline;

namespace ibex4.interfaces
{
    internal interface IParentOfBlockOrInlineLevelNodeList
    {
		ExtendedList<BlockOrInlineLevelNode> getCopyOfChildList();

		/// <summary>
		/// Inserts a new node after an existing node.
	    /// </summary>
	    /// <param name="existing"></param>
	    /// <param name="newone"></param>
	    void insert_after(BlockOrInlineLevelNode existing, BlockOrInlineLevelNode newone);
	}
}
