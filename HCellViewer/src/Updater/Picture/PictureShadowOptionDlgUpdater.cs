/*
 * Reuses Shape.ShapeShadowOptionDlgUpdater with no overrides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureShadowOptionDlgUpdater : Shape.ShapeShadowOptionDlgUpdater
    {
    }
}
