using ibex4.renderer;

namespace ibex4.destinations.pdf.primitives {

	/// <summary>
	/// This is not a catalog. It is an implicit PDF object. It is a forward declaration
	/// </summary>
	internal class IndirectForwardReference : Primitive { 

		// This contains the object before or after in terms of write order that this reference refers to.
		private XObjectPlaceHolder _contained;

		public IndirectForwardReference(XObjectPlaceHolder contained) {
			_contained = contained;
		}


		/// <summary>
		/// With a null placeholder this writes nothing. Otherwise all output is left to the
		/// placeholder's getReference.
		/// </summary>
		public override void writeAsPDF(RenderingContext rc)  {
			if (_contained != null) {

				_contained.getReference(rc);

			}

		}


	}


}
