/*
 * Shows the workbook's external link sources in a list view and lets the user open, re-point,
 * break, check or refresh them. Each button handler first copies the selected row indexes into
 * item 16388 of the parameter set. It then raises the matching event so a subscriber can act on
 * that set. Afterwards it rebuilds or patches the list from item 16386, whose strings are used as
 * file paths, and item 16389, whose strings fill the state column. OnInitDialog must run first: it
 * finds the controls, hooks their handlers, reads editability and fills the list and location box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

using Talretec.Controls.Views;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Office.Dlg;
using BriraTor;

namespace Hcl.Dialog
{
    internal class LinkExternDocDlg : HclParameterSetDlg
    {
        #region Event

        /// <summary>
        /// Four of these events are raised with null args. ExecuteBreakLink instead passes a
        /// LinkExternArgs, and the handler sets its isOK to confirm that rows may be removed.
        /// </summary>
        public event RoutedEventHandler ExecuteOpenSource;
        public event RoutedEventHandler ExecuteChangeSource;
        public event RoutedEventHandler ExecuteBreakLink;
        public event RoutedEventHandler ExecuteCheckState;
        public event RoutedEventHandler ExecuteUpdateValue;

        #endregion

        #region Dialog Control

        private ListView supBookListView = null;
        private Button openSource = null;
        private Button changeSource = null;
        private Button breakLink = null;
        private Button checkState = null;
        private Button updateValue = null;
        private Edit position = null;

        #endregion

        #region Variable

        /// <summary>
        /// Guards Dispose, so a second call returns before reaching base.Dispose again.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Stays true when item 16385 is absent and turns false only when that item is 0.
        /// EnabledButtonGroup uses it to gate the change, break and update buttons.
        /// </summary>
        private bool isEditable = true;

        #endregion

        public LinkExternDocDlg(Talretec.Controls.Engine engine)
            : base(engine, "hcell_supbook_link_edit_dlg.xml")
        {
        }

        /// <summary>
        /// UnregisterEvent runs before any control field is nulled, because it skips fields that
        /// are already null and would leave those handlers attached.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                UnregisterEvent();

                if (null != supBookListView)
                {
                    supBookListView.Clear();
                    supBookListView.Dispose();
                    supBookListView = null;
                }

                if (null != openSource)
                {
                    openSource.Dispose();
                    openSource = null;
                }

                if (null != changeSource)
                {
                    changeSource.Dispose();
                    changeSource = null;
                }

                if (null != breakLink)
                {
                    breakLink.Dispose();
                    breakLink = null;
                }

                if (null != checkState)
                {
                    checkState.Dispose();
                    checkState = null;
                }

                if (null != updateValue)
                {
                    updateValue.Dispose();
                    updateValue = null;
                }

                if (null != position)
                {
                    position.Dispose();
                    position = null;
                }

                // Each handler event is only raised here, so the dialog releases the handlers the
                // events still hold once it is disposed.
                ExecuteOpenSource = null;
                ExecuteChangeSource = null;
                ExecuteBreakLink = null;
                ExecuteCheckState = null;
                ExecuteUpdateValue = null;
            }

            // The disposed flag is set only after base.Dispose returns.
            base.Dispose(disposing);
            disposed = true;
        }

        /// <summary>
        /// Every detach is null-guarded, as in OnInitDialog, because Find with an as-cast yields
        /// null for a missing or differently typed control.
        /// </summary>
        private void UnregisterEvent()
        {
            if (null != supBookListView)
                supBookListView.Commanding -= supBookListView_Commanding;

            if (null != openSource)
                openSource.Commanding -= open_Commanding;

            if (null != changeSource)
                changeSource.Commanding -= changeSource_Commanding;

            if (null != breakLink)
                breakLink.Commanding -= breakLink_Commanding;

            if (null != checkState)
                checkState.Commanding -= checkState_Commanding;

            if (null != updateValue)
                updateValue.Commanding -= updateValue_Commanding;
        }
        public enum SetId
        {
            Main = 0
        }

        public enum ItemId
        {
            None = -1
        }

        /// <summary>
        /// Order matters here: the buttons and isEditable must be set before the list is filled,
        /// because the fill calls EnabledButtonGroup. That method returns without changes if any
        /// button is still null.
        /// </summary>
        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            openSource = Find("IDC_OpenSource", true) as Button;
            if(null != openSource)
                openSource.Commanding += open_Commanding;

            changeSource = Find("IDC_ChangeSource", true) as Button;
            if(null != changeSource)
                changeSource.Commanding += changeSource_Commanding;

            breakLink = Find("IDC_BreakLink", true) as Button;
            if(null != breakLink)
                breakLink.Commanding += breakLink_Commanding;

            checkState = Find("IDC_CheckState", true) as Button;
            if(null != checkState)
                checkState.Commanding += checkState_Commanding;

            updateValue = Find("IDC_UpdateValue", true) as Button;
            if(null != updateValue)
                updateValue.Commanding += updateValue_Commanding;

            // read only이면 start 
            if ( Set.ItemExist(16385) )
                isEditable = (Set.GetInt(16385) == 0) ? false : true;
            // read only이면 end
            
            supBookListView = Find("IDC_SubBookListView", true) as ListView;
            if( null != supBookListView )
            {
                // Filling selects row 0 when there are rows. The location box filled below needs
                // that SelectedIndex.
                UpdateSupBookListView();
                supBookListView.Commanding += supBookListView_Commanding;
            }

            position = Find("IDC_Position", true) as Edit;
            if ( null != position )
            {
                UpdatePositionEdit();
            }

        }

        /// <summary>
        /// Keeps the location box in step with the list's current selection.
        /// </summary>
        private void supBookListView_Commanding(object sender, EventArgs e)
        {
            UpdatePositionEdit();
        }

        private void open_Commanding(object sender, EventArgs e)
        {
            // The selection is packed as array entry i holding row index i. For example, selected
            // rows 2 and 4 become entries 0 and 1 with values 2 and 4.
            IList<int> indexes = supBookListView.SelectedIndexes;
            TalretecParameterArray arr = new TalretecParameterArray(0);
            for (int i = 0; i < indexes.Count; i++)
            {
                arr.SetInt(i, 5, indexes[i]);
            }
            Set.SetItemArray(16388, arr);
            // OnOK runs before the event is raised, so the dialog has already accepted by the time
            // the subscriber opens the sources.
            OnOK();
            OnExecuteOpenSource();
        }
        // 열기
        private void OnExecuteOpenSource()
        {
            if (null != ExecuteOpenSource)
            {
                // The sender is this dialog and the args are null, so handlers must read their
                // input from the parameter set.
                ExecuteOpenSource(this, null);
            }
        }

        private void changeSource_Commanding(object sender, EventArgs e)
        {
            IList<int> indexes = supBookListView.SelectedIndexes;
            TalretecParameterArray arr = new TalretecParameterArray(0);
            for (int i = 0; i < indexes.Count; i++)
            {
                arr.SetInt(i, 5, indexes[i]);
            }
            Set.SetItemArray(16388, arr);
            // The event comes first and the rebuild after it, so the list reflects any new paths
            // the subscriber wrote to item 16386. Every state cell resets to the IDS_NoneData
            // text.
            OnExecuteChangeSource();
            UpdateSupBookListView();
        }
        // 원본 위치 변경
        private void OnExecuteChangeSource()
        {
            if (null != ExecuteChangeSource)
            {
                ExecuteChangeSource(this, null);
            }
        }

        private void breakLink_Commanding(object sender, EventArgs e)
        {
            IList<int> indexes = supBookListView.SelectedIndexes;
            TalretecParameterArray arr = new TalretecParameterArray(0);
            for (int i = 0; i < indexes.Count; i++)
            {
                arr.SetInt(i, 5, indexes[i]);
            }
            Set.SetItemArray(16388, arr);

            // EnabledButtonGroup runs after removal, so the buttons disable once the last row is
            // gone.
            BreakLink();
            EnabledButtonGroup();
        }

        // 연결 끊기
        private void BreakLink()
        {
            // The handler is copied to a local so the null check and the call use the same
            // delegate.
            RoutedEventHandler handler = ExecuteBreakLink;

            // The indexes are captured before the event, so removal uses the selection the request
            // was built from.
            IList<int> indexes = supBookListView.SelectedIndexes;

            LinkExternArgs arg = new LinkExternArgs();
            // Starting from false means nothing is removed when there is no subscriber or the
            // subscriber does not confirm.
            arg.isOK = false;
            if (handler != null)
            {
                handler(this, arg);
            }

            if (true == arg.isOK && null != supBookListView)
            {
                // Rows are removed from the last index back. With indexes [1, 3], row 3 goes
                // first, so removing row 1 afterward does not shift it.
                for (int i = indexes.Count - 1; i >= 0; --i)
                {
                    supBookListView.RemoveRow(indexes[i]);
                }

                if (0 < supBookListView.RowCount)
                    supBookListView.SelectedIndex = 0;
                else
                {
                    // With no rows left, the location box is cleared so it does not show a removed
                    // source's folder.
                    if (null != position && false == string.IsNullOrEmpty(position.Text))
                        position.Text = string.Empty;
                }
            }
        }

        private void checkState_Commanding(object sender, EventArgs e)
        {
            // The subscriber runs first, and the list is then rebuilt from what it left in items
            // 16386 and 16389. Row i pairs the file name of path i with state string i, so item
            // 16389 needs at least as many entries as item 16386.
            OnExecuteCheckState();

            if (null == supBookListView)
                return;

            supBookListView.Clear();

            TalretecParameterArray exists = Set.GetItemArray(16389);
            TalretecParameterArray paths = Set.GetItemArray(16386);

            string name = string.Empty;

            for (int i = 0; i < paths.GetCount(); i++)
            {
                name = Path.GetFileName(paths.GetString(i));

                supBookListView.AddRow(name, exists.GetString(i));
                name = string.Empty;
            }

            if (0 < supBookListView.RowCount)
                supBookListView.SelectedIndex = 0;
        }
        //상태 검색
        private void OnExecuteCheckState()
        {
            if (null != ExecuteCheckState)
            {
                ExecuteCheckState(this, null);
            }
        }

        /// <summary>
        /// Only the selected rows are refreshed. Each keeps its name cell and takes the state
        /// string at the same row index in item 16389, not at its position in the selection.
        /// </summary>
        private void updateValue_Commanding(object sender, EventArgs e)
        {
            IList<int> indexes = supBookListView.SelectedIndexes;
            TalretecParameterArray arr = new TalretecParameterArray(0);
            for (int i = 0; i < indexes.Count; i++)
            {
                arr.SetInt(i, 5, indexes[i]);
            }
            Set.SetItemArray(16388, arr);
            OnExecuteUpdateValue();

            if ( null != supBookListView )
            {
                TalretecParameterArray exists = Set.GetItemArray(16389);

                string value = string.Empty;
                string name = string.Empty;

                for (int i = 0; i < indexes.Count; i++)
                {
                    name = supBookListView.GetItem(indexes[i], 0) as string;
                    value = exists.GetString(indexes[i]);
                    supBookListView.ReplaceRow(new object[] { name,value }, indexes[i]);
                }

                // Selection returns to row 0 after the refresh.
                if (0 < supBookListView.RowCount)
                    supBookListView.SelectedIndex = 0;
            }
        }
        //값 업데이트
        private void OnExecuteUpdateValue()
        {
            if (null != ExecuteUpdateValue)
            {
                ExecuteUpdateValue(this, null);
            }
        }

        /// <summary>
        /// Shows only file names, via Path.GetFileName, with the localized IDS_NoneData placeholder
        /// in every state cell until a check or update fills real values.
        /// </summary>
        private void UpdateSupBookListView()
        {
            if ((null != supBookListView))
            {
            
                supBookListView.Clear();

                TalretecParameterArray paths = Set.GetItemArray(16386);
                string name = string.Empty;

                for (int i = 0; i < paths.GetCount(); ++i)
                {
                    name = Path.GetFileName(paths.GetString(i));

                    supBookListView.AddRow(name, (Engine.StringManager.GetString("IDS_NoneData")));
                    name = string.Empty;
                }

                if (0 < supBookListView.RowCount)
                    supBookListView.SelectedIndex = 0;
            }

            // Runs even when the list is missing; EnabledButtonGroup then returns early.
            EnabledButtonGroup();
        }

        /// <summary>
        /// Shows the folder of the selected source; a path such as C:\data\book.xlsx shows C:\data.
        /// It does nothing when there is no selection or no control.
        /// </summary>
        private void UpdatePositionEdit()
        {
            if ((null == supBookListView) || (supBookListView.SelectedIndex < 0) || (null == position))
                return;

            TalretecParameterArray paths = Set.GetItemArray(16386);

            string location = string.Empty;

            // 시스템의 상세조회에서의 경로는 위치로 set해준다.
            location = Path.GetDirectoryName(paths.GetString(supBookListView.SelectedIndex));

           
            position.Text = location;
        }

        /// <summary>
        /// All-or-nothing: if any of the six controls is missing, no button state changes. Open and
        /// check need only a non-empty list, while the other three also need isEditable.
        /// </summary>
        private void EnabledButtonGroup()
        {
            if ((null == supBookListView) || (null == openSource) || (null == changeSource) || (null == breakLink) || (null == checkState) || (null == updateValue))
                return;

            bool enabled = (0 < supBookListView.RowCount);

            openSource.IsEnabled = enabled;
            changeSource.IsEnabled = enabled && isEditable;
            breakLink.IsEnabled = enabled && isEditable;
            checkState.IsEnabled = enabled;
            updateValue.IsEnabled = enabled && isEditable;
        }
    }
}
