/*
 * Specializes PictureEffectPresetListUpdater with a fixed item count of 21; everything else is
 * inherited.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureRepaintPresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 21;
        }
    }
}
