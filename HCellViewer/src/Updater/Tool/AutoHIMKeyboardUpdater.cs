/*
 * Replaces visibility handling with a single call to HclUpdater.CheckTFOHide passing true; base
 * OnVisible is not called.
 */
using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Panels;
using HclAppModule;

namespace Hcl.Updater.Tool
{
    class AutoHIMKeyboardUpdater : HclActionUpdater
    {
        protected override void OnVisible(Widget widget)
        {
            HclUpdater.CheckTFOHide(widget, true);
        }
    }
}
