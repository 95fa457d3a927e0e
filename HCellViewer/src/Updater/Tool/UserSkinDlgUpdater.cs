using Talretec.Controls;
using Talretec.Controls.Widgets;
using Hcl.Define;


namespace Hcl.Updater.Tool
{
    /// <summary>
    /// Disables the skin dialog command in OLE server mode, on top of the base enable rules.
    /// </summary>
    class UserSkinDlgUpdater : HclUpdater
    {
        //<summary>
        //제어 이펙트를 갱신할 컨트롤의 활성 유무를 반환한다.
        //</summary>
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
                return false;

            // A null framework skips the OLE test.
            if (HclApp.Framework != null && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }

        /// <summary>
        /// The dialog is offered only while the application property allows the launcher.
        /// </summary>
        protected override void OnUpdate(Widget widget, int flag)
        {
            var ret = true;
            HclApp.Instance.AppProperty.GetProperty((uint)HclDef.Application.EnableLauncher, ref ret);
            widget.IsEnabled = ret;
        }
    }
}
