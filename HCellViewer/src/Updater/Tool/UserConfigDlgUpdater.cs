/*
 * Combines an OLE server mode check in OnIsEnabled with an OnUpdate that sets IsEnabled straight
 * from the EnableLauncher application property.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hcl.Define;

namespace Hcl.Updater.Tool
{
    class UserConfigDlgUpdater : HclUpdater
    {
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
                return false;

            if (HclApp.Framework != null && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }

        /// <summary>
        /// The dialog is offered only while the application property allows the launcher.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            // ret starts as true and is passed by ref, so the widget stays enabled unless
            // GetProperty writes false. This override does not call base.OnUpdate.
            var ret = true;
            HclApp.Instance.AppProperty.GetProperty((uint)HclDef.Application.EnableLauncher, ref ret);
            widget.IsEnabled = ret;
        }
    }
}
