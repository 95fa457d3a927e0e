using Talretec.Controls;

namespace Hcl.Actor.Office
{
    /// <summary>
    /// Fills the selection with the picture on the clipboard through the command's engine action.
    /// Nothing runs when the clipboard holds no picture.
    /// </summary>
    class InsertPictureClipboardActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            if (args == null)
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null)
                return false;

            if (!System.Windows.Clipboard.ContainsImage())
                return false;

            return frame.ExecuteAction(ActionId);
        }
    }
}
