namespace Hsl.Actor.StatusBar
{
	/// <summary>
	/// The status bar's zoom button: the same dialog as ZoomDlg, for the status bar's zoom action.
	/// </summary>
	class StatusBarZoomDlgActor : HslDlgActor
	{
	}
}
