/*
 * Reports the button enabled only when HclApp has a current frame whose IsEnabledAction(45640)
 * returns true.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureEffectButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45640);
        }
    }
}
