using ibex4.renderer;
using ibex4.collections;

namespace ibex4.formattingobjects
{
/// <summary>
/// Node that stores a metadata string, which stays null until it is set.
/// </summary>
internal class PDFANode : FormattingObject {
	private string _metadata;
	public PDFANode(RenderingContext rc) : base(rc)	{}
	public string getMetadata()
	{
		return _metadata;
	}
	
	public void setMetadata(string metadata){
		_metadata=metadata;
	}
}

}
