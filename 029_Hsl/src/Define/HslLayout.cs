namespace Hsl.Define
{
	/// <summary>
	/// Layout types the frame compares the active layout with. No layout is active before the
	/// engine sets one, so a frame without a document reports INVALID.
	/// </summary>
	public enum HslLayout
	{
		INVALID = 0,
		MAIN_PREVIEW = 100,
	}
}
