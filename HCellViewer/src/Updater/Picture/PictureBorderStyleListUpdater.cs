/*
 * Declares a list updater that inherits HclUpdater with no overrides.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Util;
using HclAppModule;

namespace Hcl.Updater.Picture
{
    internal class PictureBorderStyleListUpdater : HclUpdater
    {
    }
}
