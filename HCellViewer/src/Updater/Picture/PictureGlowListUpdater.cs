/*
 * Reuses Shape.ShapeGlowListUpdater but reports action id 45660 instead.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureGlowListUpdater : Shape.ShapeGlowListUpdater
    {
        protected override int OnGetActionId()
        {
            return 45660;
        }
    }
}
