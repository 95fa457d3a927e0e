using Talretec.Controls;

namespace TalretecFinder.Actor
{
    /// <summary>
    /// Opens the selected result with its program.
    /// </summary>
    class OpenFileActor : TalretecFinderActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            TalretecFinderView view = TalretecFinderApp.Instance.View;
            return view != null && view.OpenFileOrFolder(false);
        }
    }
}
