using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.renderer;


namespace ibex4.destinations.pdf {

	/// <summary>
	/// Base for page items that are written using the current text state. Each one holds a
	/// transform that callers set and read.
	/// </summary>
	abstract class GraphicObject: IWriteable_NeedsPageState {

		protected GraphicObject() { }

		protected Transform _transform;

		public abstract void writeAsPDF(RenderingContext rc, TextState s);


		public void setTransform(Transform transform) {
			_transform = transform;
		}

		public Transform getTransform() {
			return _transform;
		}


	}

}
