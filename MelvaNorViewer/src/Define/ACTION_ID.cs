namespace Hsl.Define
{
	/// <summary>
	/// Parameter set ids of the frame's own actions, numbered after the last HslActSetID set
	/// (HSLSETID_ACTION_BEGIN + 0xDF).
	/// </summary>
	public enum ACTION_ID
	{
		TOTAL_FIND = HslActSetID.HSLSETID_ACTION_BEGIN + 0xE0,
	}
}
