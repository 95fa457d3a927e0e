/*
 * Hides the button when the framework option DisableOnlineService is set. Otherwise it enables the
 * button only when the search word combo has editing text. The combo is looked up once and cached
 * in searchWordCombo.
 */
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;

namespace Hcl.Updater.DicSearch
{
    class InternetDicUpdater : HclUpdater
    {
        private Combo searchWordCombo;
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

            if (widget.Engine.Framework.IsOption("DisableOnlineService"))
            {
                button.Visibility = AttrType.Visibility.Hide;
                return;
            }

            // A failed lookup leaves the field null, so the next update retries it; in the
            // meantime the button stays disabled.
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
