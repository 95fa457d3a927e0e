using System;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Lists the open document windows. The app builds the lines (GetWindowList); the dialog shows
    /// them in its list with the checked line selected. The app's OnOK activates the window of
    /// windowList.Children[list.SelectedIndex].
    /// </summary>
    public abstract class CommonWindowListDlg : Dialog
    {
        /// <summary>
        /// The list control of the layout (IDC_WindowList).
        /// </summary>
        protected List list;

        /// <summary>
        /// The lines the app built, in the order of the list control.
        /// </summary>
        protected WindowList windowList;

        private bool disposed;

        protected CommonWindowListDlg(Engine engine, string uxXmlFile)
            : base(engine, uxXmlFile)
        {
        }

        /// <summary>
        /// Builds the lines of the open windows; the line of the current window is checked.
        /// </summary>
        protected abstract WindowList GetWindowList();

        protected override void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }

            if (disposing)
            {
                if (list != null)
                {
                    list.ItemDoubleClick -= new MouseButtonEventHandler(list_ItemDoubleClick);
                    list = null;
                }
                if (windowList != null)
                {
                    windowList.Dispose();
                    windowList = null;
                }
            }

            base.Dispose(disposing);
            disposed = true;
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            if (list == null)
            {
                list = Find("IDC_WindowList") as List;
                if (list != null)
                {
                    list.ItemDoubleClick += new MouseButtonEventHandler(list_ItemDoubleClick);
                }
            }

            if (windowList != null)
            {
                windowList.Dispose();
            }
            windowList = GetWindowList();

            if (list == null || windowList == null)
            {
                return;
            }

            list.Clear();
            int selectedIndex = 0;
            for (int i = 0; i < windowList.Children.Count; i++)
            {
                WindowListItem item = windowList.Children[i];
                list.Add(new Data(item.Caption, null, item.Id));
                if (item.IsChecked == true)
                {
                    selectedIndex = i;
                }
            }

            // Lines the app disabled (e.g. child rows of a compare window) cannot be picked.
            System.Collections.Generic.List<int> disabled = new System.Collections.Generic.List<int>();
            for (int i = 0; i < windowList.Children.Count; i++)
            {
                if (windowList.Children[i].IsEnabled == false)
                {
                    disabled.Add(i);
                }
            }
            list.DisableIndexes = disabled;

            if (windowList.Children.Count > 0)
            {
                list.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// OK needs a selected line.
        /// </summary>
        protected override bool OnCheckValidateValue()
        {
            if (list == null || windowList == null || list.SelectedIndex < 0 || list.SelectedIndex >= windowList.Children.Count)
            {
                return false;
            }
            return base.OnCheckValidateValue();
        }

        private void list_ItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            OnOK();
        }
    }
}
