/*
 * Specializes PictureEffectPresetListUpdater with a fixed item count of 25. The inherited OnUpdate
 * checks the cached thumbnail count against it.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureLuminancePresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 25;
        }
    }
}
