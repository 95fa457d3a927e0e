/*
 * Specializes PictureEffectPresetListUpdater with a fixed item count of 5, which the cached
 * thumbnail set must match.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureSharpenSoftenPresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 5;
        }
    }
}
