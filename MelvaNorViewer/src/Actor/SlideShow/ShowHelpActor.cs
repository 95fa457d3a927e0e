namespace Hsl.Actor.SlideShow
{
	/// <summary>
	/// The slide show's key help: the command's dialog (ShowHelpDlg) over the show's help action.
	/// </summary>
	class ShowHelpActor : HslDlgActor
	{
	}
}
