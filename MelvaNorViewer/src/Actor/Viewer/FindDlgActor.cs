namespace Hsl.Actor.Viewer
{
	/// <summary>
	/// Find: the command's dialog (FindDlg_MelvaNor) fills the set that the find action runs with.
	/// </summary>
	class FindDlgActor : HslDlgActor
	{
	}
}
