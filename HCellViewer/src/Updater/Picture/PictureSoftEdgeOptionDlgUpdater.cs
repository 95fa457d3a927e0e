/*
 * Reuses Shape.ShapeSoftEdgeOptionDlgUpdater without overriding anything.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureSoftEdgeOptionDlgUpdater : Shape.ShapeSoftEdgeOptionDlgUpdater
    {
    }
}
