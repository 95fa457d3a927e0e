namespace Hsl.Define
{
	/// <summary>
	/// Values of the dialog sets' check items (stored with SetUInt as OFD_BOOL).
	/// </summary>
	public static class TalretecFlagDefine
	{
		public enum CheckedState
		{
			UNCHECKED = 0,
			CHECKED = 1,
		}
	}
}
