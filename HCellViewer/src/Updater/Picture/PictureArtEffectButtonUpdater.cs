/*
 * Enables the button only while HclApp has a current frame that reports action 45650 as enabled;
 * otherwise it returns false.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Util;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.Picture
{
    internal class PictureArtEffectButtonUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;
            return frame.IsEnabledAction(45650);
        }
    }
}
