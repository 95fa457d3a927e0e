namespace Hsl.Define
{
	/// <summary>
	/// Item ids of the ACTION_ID / ACTION_SET_ID sets. Each set numbers its items from
	/// HSLITID_ACTION_BEGIN, so items of different sets share values.
	/// </summary>
	public static class ARGUMENT_ID
	{
		// ACTION_ID.TOTAL_FIND
		public const int TOTALFIND_SEARCHTEXT = HslActSetID.HSLITID_ACTION_BEGIN + 0;
		public const int TOTALSEARCHINFO = HslActSetID.HSLITID_ACTION_BEGIN + 1;

		// ACTION_SET_ID.TTS
		public const int TTS_STR = HslActSetID.HSLITID_ACTION_BEGIN + 0;
		public const int TTS_PARAM2 = HslActSetID.HSLITID_ACTION_BEGIN + 1;
	}
}
