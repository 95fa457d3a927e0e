/*
 * Declares an updater that inherits HclLightSizeUpdater without overrides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class EditPicHanPhotoUpdater : HclLightSizeUpdater
    {
    }
}
