/*
 * Fills an Edit widget with the text returned by the UI helper's APivotTableFieldUpdateUI and
 * disables it when that text is null or empty. Without a current frame, a UI helper, or an Edit
 * widget, it returns and changes nothing.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    using Edit = Talretec.Controls.Widgets.Edit;
    class PivotTableFieldNameUpdater : HclUpdater
    {
        protected override void OnUpdate(Widget widget, int flag)
        {
            HclFrame hclFrame = HclApp.Instance.Current;
            if (hclFrame == null)
            {
                return;
            }

            UIHelper uiHelper = hclFrame.GetUIHelper();
            if (uiHelper == null)
            {
                return;
            }

            Edit edit = widget as Edit;
            if (edit == null)
            {
                return;
            }

            edit.Text = uiHelper.APivotTableFieldUpdateUI();
            if (edit.Text == null || edit.Text.Length == 0)
            {
                edit.IsEnabled = false;
            }
        }
    }
}
