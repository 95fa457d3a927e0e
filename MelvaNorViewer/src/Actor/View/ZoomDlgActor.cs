namespace Hsl.Actor.View
{
	/// <summary>
	/// Zoom: the command's dialog (ZoomDlg_MelvaNor) fills the set that the zoom action runs with.
	/// </summary>
	class ZoomDlgActor : HslDlgActor
	{
	}
}
