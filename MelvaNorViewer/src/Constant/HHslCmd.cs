namespace Hsl.Constant
{
	/// <summary>
	/// Engine action ids the views run directly, as HslCommandManager gives them to commands.
	/// </summary>
	public enum HHslCmd
	{
		ActtSlideShowCurrent = 53443,
	}
}
