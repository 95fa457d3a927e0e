/*
 * Shows a find dialog whose controls are filled from a parameter set and written back to it on OK.
 * OnInitDialog looks the controls up and hooks the text change once, then on every init fills the
 * combo with the app's find history and copies the set's string and flags into the controls.
 * Typing turns the OK button on or off through UpdateOkButton. OnOK refuses empty text, records
 * the text in the history, writes all four items into the set and then hands over to the base
 * OnOK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Office.Util;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Find dialog of the presentation viewer: the text (IDC_FindString, with the app's find
    /// history), case and whole-word options and the direction. OK ("Find next") puts them in the
    /// set for the find action.
    /// </summary>
    public class FindDlg_MelvaNor : ParameterSetDlg
    {
        /// <summary>
        /// Item ids of the dialog set. The options are 0 or 1; Direction is 0 forward, 1 backward.
        /// </summary>
        public enum ItemId
        {
            /// <summary>
            /// Each value, cast to int, is the item id used in the set calls.
            /// </summary>
            FindString = 0,
            MatchCase = 1,
            WholeWord = 2,
            Direction = 3
        }

        /// <summary>
        /// These are found once in OnInitDialog. Any of them stays null when the layout lacks its
        /// id, and every use checks for that.
        /// </summary>
        private Combo findString;
        private Check matchCase;
        private Check wholeWord;
        private Radio direction;
        private DialogButton okButton;
        private bool disposed;

        public FindDlg_MelvaNor(Engine engine)
            : base(engine, "common_find_dlg_melvanor.xml")
        {
        }

        protected override void Dispose(bool disposing)
        {
            // A second call returns at once, so the handler is not removed twice and the base is
            // disposed only once through this path.
            if (disposed)
            {
                return;
            }
            if (disposing && findString != null)
            {
                // Removes the handler added in OnInitDialog, so the combo no longer calls into
                // this dialog.
                findString.TextChanged -= new TextChangedEventHandler(FindString_TextChanged);
                findString = null;
            }
            disposed = true;
            base.Dispose(disposing);
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // The lookup and the subscription run only on the first init, so a dialog shown again
            // does not add the TextChanged handler twice; the filling below runs on every init.
            if (findString == null)
            {
                findString = Find("IDC_FindString", true) as Combo;
                matchCase = Find("IDC_MatchCase", true) as Check;
                wholeWord = Find("IDC_WholeWord", true) as Check;
                direction = Find("IDC_Direction", true) as Radio;
                okButton = Find("IDC_Ok", true) as DialogButton;
                if (findString != null)
                {
                    findString.TextChanged += new TextChangedEventHandler(FindString_TextChanged);
                }
            }
            OfficeRecentManager recentManager = Engine.RecentManager as OfficeRecentManager;
            if (findString != null)
            {
                // The combo is cleared first so that repeated inits do not stack the history
                // entries.
                findString.Clear();
                if (recentManager != null)
                {
                    foreach (string text in recentManager.GetFindStringList(Engine.PathManager.AppName))
                    {
                        findString.Add(new Data(text));
                    }
                }
                string current = GetString(ItemId.FindString);
                // With no string in the set, the first history entry is shown instead. For
                // example, an empty item and a history of "abc", "x" gives "abc".
                if (current.Length == 0 && findString.ItemsCount > 0)
                {
                    current = findString.GetItemAt(0).Caption;
                }
                findString.Text = current;
            }
            if (matchCase != null)
            {
                matchCase.IsChecked = GetFlag(ItemId.MatchCase);
            }
            if (wholeWord != null)
            {
                wholeWord.IsChecked = GetFlag(ItemId.WholeWord);
            }
            if (direction != null)
            {
                // A stored Direction of 1 selects the second radio (backward); 0 or a missing item
                // selects the first.
                direction.SelectedIndex = GetFlag(ItemId.Direction) ? 1 : 0;
            }
            // Called here so the button matches the text just loaded.
            UpdateOkButton();
        }

        protected override void OnOK()
        {
            string text = findString != null ? findString.Text : null;
            // Empty text returns without calling the base, so the dialog stays open and neither
            // the set nor the history changes.
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            OfficeRecentManager recentManager = Engine.RecentManager as OfficeRecentManager;
            if (recentManager != null)
            {
                recentManager.AddFindString(Engine.PathManager.AppName, text);
            }
            if (Set != null)
            {
                Set.SetString((int)ItemId.FindString, text);
                // A check box counts as set only when IsChecked is true; false or null gives 0.
                Set.SetUInt((int)ItemId.MatchCase, Def.PIT_UI1, matchCase != null && matchCase.IsChecked == true ? 1 : 0);
                Set.SetUInt((int)ItemId.WholeWord, Def.PIT_UI1, wholeWord != null && wholeWord.IsChecked == true ? 1 : 0);
                Set.SetUInt((int)ItemId.Direction, Def.PIT_UI1, direction != null && direction.SelectedIndex == 1 ? 1 : 0);
            }
            base.OnOK();
        }

        private string GetString(ItemId item)
        {
            // A missing set or item reads as an empty string, and a null string also becomes
            // empty, so callers can use Length directly.
            if (Set == null || !Set.ItemExist((int)item))
            {
                return string.Empty;
            }
            return Set.GetString((int)item) ?? string.Empty;
        }

        private bool GetFlag(ItemId item)
        {
            // A missing set or item gives false; any nonzero value gives true.
            return Set != null && Set.ItemExist((int)item) && Set.GetUInt((int)item) != 0;
        }

        private void UpdateOkButton()
        {
            if (okButton != null)
            {
                okButton.IsEnabled = findString != null && !string.IsNullOrEmpty(findString.Text);
            }
        }

        private void FindString_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateOkButton();
        }
    }
}
