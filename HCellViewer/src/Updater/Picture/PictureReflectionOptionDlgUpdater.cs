/*
 * Reuses Shape.ShapeReflectionOptionDlgUpdater without overriding anything.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureReflectionOptionDlgUpdater : Shape.ShapeReflectionOptionDlgUpdater
    {
    }
}
