/*
 * Lets the user manage a list of named entries held in a DialogSetting object. The page fills a
 * list control from DialogSetting, and its buttons add, rename, delete and move entries. Each
 * change is applied to DialogSetting and to the list control together, so the two stay in step by
 * index. Adding and renaming open DialogSettingEditDlg2, which checks the name first.
 * DialogSettingDlg2 wraps the page, and its DialogSetting setter must be called before the page
 * initializes, because OnInitPage reads from it.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;
using Dialog = Hwp.XControl.Dialog;

namespace Hwp.Dlg
{
    /// <summary>
    /// 사용자 양식 대화 상자.
    /// <para>hwp_dialog_setting_dlg.xml</para>
    /// <seealso cref="Talretec.Controls.Widgets.List"/>
    /// <seealso cref="Talretec.Controls.Widgets.Button"/>
    /// </summary>
    internal sealed class DialogSettingDlg2_CommonPage : DialogPage
    {
        /// <summary>
        /// Set in OnInitControls; every handler takes the selection from it, so no handler can run
        /// before control init.
        /// </summary>
        private AbstractControl m_List = null;
        /// <summary>
        /// DialogSetting.
        /// </summary>
        public DialogSetting DialogSetting
        {
            // Only the page can read it; callers set it through DialogSettingDlg2 before the page
            // is initialized.
            private get; set;
        }

        protected override void OnInitControls(ControlEventManager eventManager)
        {
            base.OnInitControls(eventManager);

            m_List = AbstractControlGroup.Get("IDC_DIALOG_SETTING_LIST");
            m_List.SetNoListText(Resource.GetString("IDS_NOLIST_DLGSET"));
            // Add and Edit share OnEdit, and Up and Down share OnUpDown; each handler tells the
            // buttons apart by the id it receives.
            eventManager.AddHandler(AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_ADD"), OnEdit);
            eventManager.AddHandler(AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_EDIT"), OnEdit);
            eventManager.AddHandler(AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_DELETE"), OnRemove);
            eventManager.AddHandler(AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_LIST_UP"), OnUpDown);
            eventManager.AddHandler(AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_LIST_DOWN"), OnUpDown);
            // Registers the list with AddUpdateUI under a null tag; the override of OnUpdateUI
            // below sets the button states.
            eventManager.AddUpdateUI(m_List, null);
        }

        protected override void OnInitPage()
        {
            base.OnInitPage();

            // Names are loaded in index order, so list position i matches entry i of
            // DialogSetting.
            int count = DialogSetting.GetCount();
            for (int i = 0; i < count; ++i)
            {
                m_List.AddItem(DialogSetting.GetName(i), null, null);
            }
        }

        private void OnEdit(string id, string eventName)
        {
            // Add proposes a numbered default name, one past the current count: with 3 items the
            // suggestion is the IDS_DIALOG_SETTING_NAME text followed by " 4".
            bool add = (id == "IDC_BTN_DIALOG_SETTING_ADD");
            string name = null;
            if (add)
            {
                name = Resource.GetString("IDS_DIALOG_SETTING_NAME");
                name += " ";
                name += (m_List.GetItemCount() + 1).ToString();
            }
            else
            {
                // Edit starts from the text of the selected item.
                name = m_List.GetItemText(m_List.GetCurSel());
            }

            // A null or empty name skips the edit dialog entirely.
            if (name != null && name.Length > 0)
            {
                DialogSettingEditDlg2 dlg = new DialogSettingEditDlg2(Engine, add);
                dlg.DialogSetting = DialogSetting;
                dlg.SettingName = name;
                // Only an accepted dialog changes anything; the edit dialog has already rejected
                // empty names and names that DialogSetting.Find locates.
                if (dlg.ShowDialog() == true)
                {
                    if (add)
                    {
                        // The new entry goes to the end of DialogSetting and of the list, and the
                        // selection moves to it.
                        DialogSetting.Add(dlg.SettingName, Set);
                        m_List.AddItem(dlg.SettingName, null, null);
                        m_List.SetCurSel(m_List.GetItemCount() - 1);
                    }
                    else
                    {
                        // Rename uses the current selection as the index for both DialogSetting
                        // and the list.
                        DialogSetting.SetName(m_List.GetCurSel(), dlg.SettingName);
                        m_List.SetItemText(m_List.GetCurSel(), dlg.SettingName);
                    }

                    OnUpdateUI(null);
                }
                // The edit dialog is disposed whether it was accepted or cancelled.
                dlg.Dispose();
            }
        }

        private void OnRemove(string id, string eventName)
        {
            int index = m_List.GetCurSel();
            // With nothing selected there is nothing to delete.
            if (index < 0)
            {
                return;
            }
            
            string title = Resource.GetString("IDS_DIALOG_SETTING");
            string message = Resource.GetString("IDS_DIALOG_SETTING_CONFIRM_DEL");
            
            int type = Framework.MB_OKCANCEL | Framework.MB_ICONWARNING;
            // Deletion happens only when the user confirms with OK in the warning box.
            if (Engine.Framework.ShowMessageBox(message, title, type) == Framework.IDOK)
            {
                DialogSetting.Delete(index);
                m_List.RemoveAt(index);
                // When the list is now empty, no selection is set, and OnUpdateUI then disables
                // the edit, delete and move buttons.
                if (m_List.GetItemCount() > 0)
                {
                    // Reselects near the deleted position by passing bounds 0 and count-1 to
                    // ValueHelper.GetValidValue; after deleting index 2 of 3 items, the bounds are
                    // 0 and 1.
                    m_List.SetCurSel(ValueHelper.GetValidValue(index, 0, m_List.GetItemCount() - 1));
                }

                OnUpdateUI(null);
            }
        }

        private void OnUpDown(string id, string eventName)
        {
            bool up = (id == "IDC_BTN_DIALOG_SETTING_LIST_UP");
            int index = m_List.GetCurSel();
            // Returns when nothing is selected or when the move would leave the list, that is, up
            // on the first item or down on the last.
            if (index < 0 || (index == 0 && up) || (index == m_List.GetItemCount() - 1 && !up))
            {
                return;
            }

            // The text is saved before removal so it can be reinserted at the new position.
            string item = m_List.GetItemText(index);
            m_List.RemoveAt(index);
            if (up)
            {
                // Postfix decrement: DialogSetting moves the entry at the old index, and then
                // index names the target slot. Moving index 2 up calls MoveUp(2) and reinserts at
                // 1.
                DialogSetting.MoveUp(index--);
            }
            else
            {
                // Moving index 2 down calls MoveDown(2) and reinserts at 3 in the shortened list,
                // which places the item after the one that was at 3.
                DialogSetting.MoveDown(index++);
            }
            m_List.InsertItem(index, item, null, null);
            m_List.SetCurSel(index);
            OnUpdateUI(null);
        }

        protected override void OnUpdateUI(string tag)
        {
            int count = m_List.GetItemCount();
            int index = m_List.GetCurSel();

            // Edit and delete need a selection; up is off on the first item and down on the last,
            // which matches the guard in OnUpDown.
            if (count > 0 && index != -1)
            {
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_EDIT").IsEnabled = true;
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_DELETE").IsEnabled = true;
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_LIST_UP").IsEnabled = (index != 0);
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_LIST_DOWN").IsEnabled = (index != count - 1);
            }
            else
            {
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_EDIT").IsEnabled = false;
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_DELETE").IsEnabled = false;
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_LIST_UP").IsEnabled = false;
                AbstractControlGroup.Get("IDC_BTN_DIALOG_SETTING_LIST_DOWN").IsEnabled = false;
            }
            
            // Focus goes back to the list after each refresh.
            m_List.Focus();
        }

    }

    /// <summary>
    /// Dialog shell that loads hwp_dialog_setting_dlg.xml with a new DialogSettingDlg2_CommonPage
    /// as its page.
    /// </summary>
    internal sealed class DialogSettingDlg2 : Dialog
    {
        public DialogSettingDlg2(Engine engine) : base(engine, "hwp_dialog_setting_dlg.xml", new DialogSettingDlg2_CommonPage())
        {
        }

        /// <summary>
        /// Write-only; it forwards to the page and must be set before the dialog is shown, so that
        /// OnInitPage has entries to list.
        /// </summary>
        public DialogSetting DialogSetting
        {
            set
            {
                (this.Page as DialogSettingDlg2_CommonPage).DialogSetting = value;
            }
        }
    }
}
