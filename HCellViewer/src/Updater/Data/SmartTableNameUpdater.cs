/*
 * Copies the smart table name from the current frame's UI helper into an Edit widget. It returns
 * at the first missing piece: the frame, the helper, or a widget of another type.
 */
using HclAppModule;
using Talretec.Controls.Widgets;

namespace Hcl.Updater.Data
{
    using Edit = Talretec.Controls.Widgets.Edit;
    class SmartTableNameUpdater : HclUpdater
    {
        /// <summary>
        /// Shows the selected smart table's name; the text is replaced on every update.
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

            // An empty result is written as is, and the enabled state is never changed here.
            edit.Text = uiHelper.ASmartTableNameUpdateUI();
        }
    }
}
