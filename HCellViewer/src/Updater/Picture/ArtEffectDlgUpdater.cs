/*
 * Declares an updater with no overrides, so every behaviour comes from HclUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class ArtEffectDlgUpdater : HclUpdater
    {
    }
}
