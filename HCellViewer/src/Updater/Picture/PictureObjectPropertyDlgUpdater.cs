/*
 * Reports the dialog enabled only when a current frame exists and enables action 45640.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureObjectPropertyDlgUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45640);
        }
    }
}
