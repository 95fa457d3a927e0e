/*
 * Binds this updater to the zoom status bar context by returning Id.Zoom.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

using HclAppModule;

namespace Hcl.Updater.View
{
    class ZoomDlgUpdater : Hcl.Updater.StatusBar.StatusBarWidgetUpdater
    {
        protected override HclStatusbarManager.Id GetContextId()
        {
            return HclStatusbarManager.Id.Zoom;
        }
    }
}
