/*
 * Specializes PictureEffectPresetListUpdater with a fixed item count of 16. The inherited OnUpdate
 * compares that count against the size of the cached thumbnail set.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureArtEffectPresetListUpdater : PictureEffectPresetListUpdater
    {
        protected override int OnGetItemCount(string id)
        {
            return 16;
        }
    }
}
