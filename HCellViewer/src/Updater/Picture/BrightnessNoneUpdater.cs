/*
 * Makes a checkable updater enabled only when a current frame exists and enables action 45640. Its
 * checked state still comes from HclCheckableUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using HclAppModule;

namespace Hcl.Updater.Picture
{
    internal class BrightnessNoneUpdater : HclCheckableUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45640);
        }
    }
}
