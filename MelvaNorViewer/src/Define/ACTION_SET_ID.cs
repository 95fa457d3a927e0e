namespace Hsl.Define
{
	/// <summary>
	/// Parameter set ids the frame fills for an action, following ACTION_ID's.
	/// </summary>
	public enum ACTION_SET_ID
	{
		TTS = HslActSetID.HSLSETID_ACTION_BEGIN + 0xE1,
	}
}
