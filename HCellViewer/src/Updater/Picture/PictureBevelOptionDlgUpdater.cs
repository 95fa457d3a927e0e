/*
 * Reuses Shape.ShapeBevelOptionDlgUpdater without overriding anything.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureBevelOptionDlgUpdater : Shape.ShapeBevelOptionDlgUpdater
    {
    }
}
