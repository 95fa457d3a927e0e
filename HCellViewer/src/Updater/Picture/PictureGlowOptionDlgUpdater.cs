/*
 * Reuses Shape.ShapeGlowOptionDlgUpdater with no overrides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureGlowOptionDlgUpdater : Shape.ShapeGlowOptionDlgUpdater
    {
    }
}
