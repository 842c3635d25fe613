/*
 * Region codes: BEFORE to END run from 0 to 3 with COUNT 4, and the negative codes fall outside
 * that range.
 */
namespace ibex4.formattingobjects{

	class RegionIndex{
		public const int BODIES = -1;
		public const int EXTENSION_START = -2;
		public const int EXTENSION_END = -3;

		public const int BEFORE = 0;
		public const int AFTER = 1;
		public const int START = 2;
		public const int END = 3;

		public const int COUNT = 4;

		private RegionIndex(){}
	}
}
