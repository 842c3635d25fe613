using System;
using ibex4.constants;
using ibex4.destinations.pdf.primitives;
using ibex4.formattingobjects;
using ibex4.interfaces;
using ibex4.utils.helpers;
using System.Text;
using ibex4.renderer;
using ibex4.formattingobjects.inline;


namespace ibex4.destinations.pdf.maths.shading
{
	/// <summary>
	/// MathObject - holds a pdf object for a math object.
	/// This class represents any PDF objects that are needed to build the math object.
	/// In almost all cases our objects map to a single PDF Stream Object.
	/// Examples of math objects would be an axial shading shader object.
	/// </summary>
	abstract class MathObject : PDFDictionaryWithStream, ANamedPDFObject
	{
		/// <summary>
		/// Shared by every instance and filled once by the static constructor.
		/// </summary>
		protected static float[] ZERO_ONE = new float[2];
		protected static bool[] FALSE_FALSE = new bool[2];
		protected static bool[] TRUE_TRUE = new bool[2];
		static private string PDF_NAME_PREFIX = "MA";

		static MathObject()
		{
			ZERO_ONE[0] = 0.0f;
			ZERO_ONE[1] = 1.0f;
			FALSE_FALSE[0] = false;
			FALSE_FALSE[1] = false;
			TRUE_TRUE[0] = true;
			TRUE_TRUE[1] = true;
		}

		protected Transform  _cumulative_transform_from_svg_base;

		private string _name;
		/// <summary>
		/// The counter is shared by all instances, so each new object gets the next name.
		/// </summary>
		private static int _nameSeed;

		/// <summary>
		/// Names run MA0, MA1, up to MA10000, after which the counter goes back to 0 and the names
		/// repeat.
		/// </summary>
		public MathObject():base(0)
		{
			StringBuilder sb = new StringBuilder(PDF_NAME_PREFIX);
			sb.Append(_nameSeed++);
			if(_nameSeed>10000)
			{
				_nameSeed = 0;
			}
			_name = sb.ToString();
		}

		public string getNamedPDFObjectName()
		{
			return _name;
		}

		/// <summary>
		/// A null array adds no entry.
		/// </summary>
		protected void appendArray(Name name, float[] values)
		{
			if (values == null)
			{
			}
			else
				addEntry(name, new PrimitiveArrayOfFloats(values));
		}

		protected void appendArray(Name name, bool[] values)
		{
			if (values == null)
			{
			}
			else
				addEntry(name, new PrimitiveArrayOfBooleans(values));
		}

		/// <summary>
		/// Write an array with objects.
		/// </summary>
		/// <param name="name"></param> PDF dictionary key of this array
		/// <param name="list"></param> ExtendedList of objects to append as array
		protected void appendArray(Name name, ExtendedList<object> list)
		{
			// Each item is converted to a double by DoubleHelper and narrowed to a float. A null
			// list adds no entry, and an empty list adds an empty array.
			if (list == null)
			{
				return;
			}

			int size = list.size();

			float[] numbers = new float[size];

			int j = 0;

			foreach (object obj in list)
			{
				double num = ibex4.utils.helpers.DoubleHelper.doubleFromObject(obj);
				numbers[j++] = (float)num;
			}

			appendArray(name, numbers);
		}

		/// <summary>
		/// Written as the six numbers m11 m12 m21 m22 dx dy, the order of a PDF matrix [a b c d e
		/// f]. A null transform adds no entry.
		/// </summary>
		protected void appendArray(Name name, Transform transform)
		{
            if (transform == null)
            {
				return;
			}

			float[] numbers =
			new float[]{transform.m11, transform.m12,
						transform.m21, transform.m22,
						transform.dx, transform.dy
			
			};

			appendArray(name, numbers);
		}

		/// <summary>
		/// Each item goes through BooleanHelper; a null list adds no entry.
		/// </summary>
		protected void appendArrayBoolean(Name name, ExtendedList<object> list)
		{
			if (list == null)
			{

				return;
			}

			int size = list.size();

			bool[] booleans = new bool[size];

			int j = 0;

			foreach (object obj in list)
			{
				booleans[j++] = ibex4.utils.helpers.BooleanHelper.boolFromObject(obj);
			}

			appendArray(name, booleans);
		}

		/// <summary>
		/// Keeps a new Transform built from tr rather than the caller's instance.
		/// </summary>
		public void setCumulativeTransformFromSVGBase(Transform tr)
		{
			_cumulative_transform_from_svg_base = new Transform(tr);
		}
		public Transform getCumulativeTransformFromSVGBase()
		{
			return _cumulative_transform_from_svg_base;
		}
	}

}
