/*
 * Keeps the search and internet dictionary buttons in step with the search word combo's text. The
 * first update that finds the combo caches it and subscribes SearchWordCombo_TextChanged, so the
 * handler is attached only once and later updates do nothing. On each text change, the handler
 * looks up and caches the two buttons. It then enables both when the editing text is non-empty and
 * disables both when it is empty, skipping any button that was not found.
 */
using HclAppModule;
using Talretec.Controls.Widgets;
using System;
using System.Windows.Controls;

namespace Hcl.Updater.DicSearch
{
    class SearchWordUpdater : HclUpdater
    {
        private Talretec.Controls.Widgets.Combo searchWordCombo;
        private Talretec.Controls.Widgets.Button searchDicButton;
        private Talretec.Controls.Widgets.Button internetDicButton;
        protected override void OnUpdate(Widget widget, int flag)
        {
            if (searchWordCombo is null)
            {
                searchWordCombo = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_COMBO_SearchWord", true) as Talretec.Controls.Widgets.Combo;
                // A failed lookup leaves the field null, so the next update tries to find the
                // combo and subscribe again.
                if (!(searchWordCombo is null))
                {
                    searchWordCombo.TextChanged += SearchWordCombo_TextChanged;
                }
            }
        }
        private void SearchWordCombo_TextChanged(Object sender, TextChangedEventArgs e)
        {
            if (searchWordCombo is null)
            {
                return;
            }

            if (searchDicButton is null)
            {
                searchDicButton = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_BUTTON_SearchDic", true) as Talretec.Controls.Widgets.Button;
            }

            if (internetDicButton is null)
            {
                internetDicButton = HclApp.FrameManager.CurrentFrame.WorkspaceManager.Find("IDC_BUTTON_InternetDic", true) as Talretec.Controls.Widgets.Button;
            }

            if (searchWordCombo.EditingText.Length <= 0)
            {
                if (!(searchDicButton is null)) searchDicButton.IsEnabled = false;
                if (!(internetDicButton is null)) internetDicButton.IsEnabled = false;
            }
            else
            {
                if (!(searchDicButton is null)) searchDicButton.IsEnabled = true;
                if (!(internetDicButton is null)) internetDicButton.IsEnabled = true;
            }
        }
    }
}
