/*
 * Reuses Shape.ShapeRotation3DOptionDlgUpdater with nothing overridden.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureRotation3DOptionDlgUpdater : Shape.ShapeRotation3DOptionDlgUpdater
    {
    }
}
