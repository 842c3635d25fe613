namespace ibex4.bidi
{
	/// <summary>
	/// The Unicode characters which only steer the bidirectional algorithm (marks,
	/// embeddings, overrides, isolates) and are not shown once the text is reordered.
	/// </summary>
	internal static class BidiControlCodes
	{
		/// <summary> ARABIC LETTER MARK </summary>
		public const int ALM = 0x061C;
		/// <summary> LEFT-TO-RIGHT MARK </summary>
		public const int LRM = 0x200E;
		/// <summary> RIGHT-TO-LEFT MARK </summary>
		public const int RLM = 0x200F;
		/// <summary> LEFT-TO-RIGHT EMBEDDING </summary>
		public const int LRE = 0x202A;
		/// <summary> RIGHT-TO-LEFT EMBEDDING </summary>
		public const int RLE = 0x202B;
		/// <summary> POP DIRECTIONAL FORMATTING </summary>
		public const int PDF = 0x202C;
		/// <summary> LEFT-TO-RIGHT OVERRIDE </summary>
		public const int LRO = 0x202D;
		/// <summary> RIGHT-TO-LEFT OVERRIDE </summary>
		public const int RLO = 0x202E;
		/// <summary> LEFT-TO-RIGHT ISOLATE </summary>
		public const int LRI = 0x2066;
		/// <summary> RIGHT-TO-LEFT ISOLATE </summary>
		public const int RLI = 0x2067;
		/// <summary> FIRST STRONG ISOLATE </summary>
		public const int FSI = 0x2068;
		/// <summary> POP DIRECTIONAL ISOLATE </summary>
		public const int PDI = 0x2069;

		/// <summary>
		/// true if the code point is a bidi control character
		/// </summary>
		public static bool getIsControlCode(int code_point)
		{
			switch (code_point)
			{
				case ALM:
				case LRM:
				case RLM:
				case LRE:
				case RLE:
				case PDF:
				case LRO:
				case RLO:
				case LRI:
				case RLI:
				case FSI:
				case PDI:
					return true;
				default:
					return false;
			}
		}
	}
}
