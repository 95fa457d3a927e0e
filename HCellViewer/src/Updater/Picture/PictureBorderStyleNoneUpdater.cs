/*
 * Declares a checkable updater that adds nothing to HclCheckableUpdater.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureBorderStyleNoneUpdater : HclCheckableUpdater
    {
    }
}
