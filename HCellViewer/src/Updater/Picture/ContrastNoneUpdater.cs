/*
 * Gives a checkable updater the same enabling rule as BrightnessNoneUpdater: a current frame must
 * exist and must enable action 45640.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class ContrastNoneUpdater : HclCheckableUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45640);
        }
    }
}
