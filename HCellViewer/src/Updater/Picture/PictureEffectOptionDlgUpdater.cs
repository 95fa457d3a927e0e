/*
 * Applies the same current-frame check for action 45640 to this dialog updater's enabled state.
 */
using Talretec.Controls;

namespace Hcl.Updater.Picture
{
    internal class PictureEffectOptionDlgUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45640);
        }
    }
}
