namespace Hsl.Actor.File
{
	/// <summary>
	/// Program information: the command's dialog (AboutDlg) shows the set the action reads.
	/// </summary>
	class AboutDlgActor : HslDlgActor
	{
	}
}
