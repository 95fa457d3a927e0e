/*
 * Enables the button only when the search word combo has editing text, and disables it otherwise.
 * The combo is found once by its IDC_COMBO_SearchWord id and cached. While the lookup fails, the
 * button stays disabled and the lookup is retried on each update.
 */
using Talretec.Controls.Widgets;


namespace Hcl.Updater.DicSearch
{
    class SearchDicUpdater : HclUpdater
    {
        private Talretec.Controls.Widgets.Combo searchWordCombo;
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (!(widget is Talretec.Controls.Widgets.Button))
            {
                return;
            }

            Talretec.Controls.Widgets.Button button = widget as Talretec.Controls.Widgets.Button;
            if (button is null)
            {
                return;
            }

            if (searchWordCombo is null)
            {
                searchWordCombo = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_COMBO_SearchWord", true) as Talretec.Controls.Widgets.Combo;
            }

            if (searchWordCombo is null || searchWordCombo.EditingText.Length <= 0)
            {
                button.IsEnabled = false;
            }
            else
            {
                button.IsEnabled = true;
            }
        }
    }
}
