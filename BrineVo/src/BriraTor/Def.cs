/*
 * Integer codes for parameter item types. The scalar kinds run from 0 to 14, and the three
 * composite kinds start at 0x8000.
 */
namespace BriraTor
{
	public class Def
	{
		// Item Type
		public const int PIT_NULL = 0;
		public const int PIT_BSTR = 1;
		public const int PIT_I1 = 2;
		public const int PIT_I2 = 3;
		public const int PIT_I4 = 4;
		public const int PIT_I = 5;
		public const int PIT_UI1 = 6;
		public const int PIT_UI2 = 7;
		public const int PIT_UI4 = 8;
		public const int PIT_UI = 9;
		public const int PIT_F = 10;
		public const int PIT_D = 11;
		public const int PIT_I8 = 12;
		public const int PIT_UI8 = 13;
		public const int PIT_PTR = 14;
		/// <summary>
		/// PIT_SET, PIT_ARRAY and PIT_BINDATA are 0x8000 to 0x8002, so these three are the only
		/// codes with bit 15 set.
		/// </summary>
		public const int PIT_SET = 0x8000;
		public const int PIT_ARRAY = 0x8001;
		public const int PIT_BINDATA = 0x8002;
	}
}
