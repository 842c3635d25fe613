/*
 * Integer codes for the seven PDF shading types; the shading pattern classes write them as the
 * ShadingType entry.
 */
namespace ibex4.destinations.pdf.maths.shading {

	internal class ShadingTypes {

		public const int FUNCTION_BASED = 1;
		public const int AXIAL = 2;
		public const int RADIAL = 3;
		public const int FREE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES = 4;
		public const int LATTICE_FORM_GOURAUD_SHADED_TRIANGLE_MESHES = 5;
		public const int COONS_PATCH_MESHES = 6;
		public const int TENSOR_PRODUCT_PATCH_MESHES = 7;


		private ShadingTypes () { }



	}

}
