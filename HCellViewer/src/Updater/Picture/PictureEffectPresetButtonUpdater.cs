/*
 * Enables the preset button only when the base HclUpdater check passes and the current frame's
 * UIHelper returns true from ContainsImage.
 */
using Talretec.Controls;
using Talretec.Controls.Panels;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Picture
{
    internal class PictureEffectPresetButtonUpdater : HclUpdater
    {
        //<summary>
        //제어 이펙트를 갱신할 컨트롤의 활성 유무를 반환한다.
        //</summary>
        protected override bool OnIsEnabled()
        {
            // The base rules are checked first, so the frame and helper are queried only when the
            // base allows enabling.
            if (false == base.OnIsEnabled())
                return false;

            HclFrame frame = HclApp.Instance.Current;
            if (frame == null) return false;

            HclAppModule.UIHelper uiHelper = frame.GetUIHelper();
            if (uiHelper == null) return false;

            return uiHelper.ContainsImage();
        }
    }
}
