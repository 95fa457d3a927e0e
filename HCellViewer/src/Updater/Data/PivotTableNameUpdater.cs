/*
 * Fills an edit widget with the pivot table name that the current frame's UI helper reports. It
 * stops early when there is no current frame, no helper, or the widget is not an Edit.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    using Edit = Talretec.Controls.Widgets.Edit;
    class PivotTableNameUpdater : HclUpdater
    {
        /// <summary>
        /// Shows the selected pivot table's name in the edit box.
        /// </summary>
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

            // Unlike the field-name updater, an empty result leaves the box's enabled state
            // untouched.
            edit.Text = uiHelper.APivotTableNameUpdateUI();
        }
    }
}
