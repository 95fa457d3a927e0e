/*
 * Shows the IDC_ShapeBevelPanel found inside the updated widget only when 3D rendering has started
 * and UIHelper reports Sp3D enabled, and hides it otherwise. A null widget or a missing frame,
 * helper or panel leaves the panel's visibility untouched.
 */
namespace Hcl.Updater.Shape
{
    internal class ShapeBevelPanelUpdater : HclUpdater
    {
        protected override void OnUpdate(Talretec.Controls.Widgets.Widget widget, int flag)
        {
            if (widget == null)
                return;

            HclFrame frame = Hcl.HclApp.Instance.Current as HclFrame;
            if (frame == null)
                return;
            HclAppModule.UIHelper uIHelper = frame.GetUIHelper();
            if (uIHelper == null)
                return;

            Talretec.Controls.Panels.Linear bevelPanel = widget.Find("IDC_ShapeBevelPanel", true) as Talretec.Controls.Panels.Linear;
            if (bevelPanel == null)
                return;

            // Rendering is checked first, so IsEnableSp3D is not called while 3D rendering has not
            // started.
            if (!BrineVo.Render3DUtil.IsStarted() || !uIHelper.IsEnableSp3D())
            {
                bevelPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Hide;
            }
            else
            {
                bevelPanel.Visibility = Talretec.Foundation.Interface.AttrType.Visibility.Show;
            }
        }
    }
}
