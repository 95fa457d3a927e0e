/*
 * Disables the dialog command when the HclTFOHideUpdater base disallows it, or when the framework
 * exists and reports IsOleServerMode. A null framework skips that second check.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Tool
{
    class AddonManagerDlgUpdater : HclTFOHideUpdater
    {
        //<summary>
        //제어 이펙트를 갱신할 컨트롤의 활성 유무를 반환한다.
        //</summary>
        protected override bool OnIsEnabled()
        {
            if (false == base.OnIsEnabled())
                return false;

            if (HclApp.Framework != null && HclApp.Framework.IsOleServerMode())
                return false;

            return true;
        }
    }
}
