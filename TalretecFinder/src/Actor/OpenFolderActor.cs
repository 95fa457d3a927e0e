using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Opens the folder that holds the selected result.
    /// </summary>
    class OpenFolderActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            return view != null && view.OpenFileOrFolder(true);
        }
    }
}
