namespace Hsl.Actor.File
{
	/// <summary>
	/// Document information: the command's dialog (DocInfoDlg_MelvaNor) shows the set the action reads.
	/// </summary>
	class DocInfoDlgActor : HslDlgActor
	{
	}
}
